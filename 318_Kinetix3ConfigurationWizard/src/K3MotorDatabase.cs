/*
 * Loads a filtered set of motor definitions from a password-protected database file next to the
 * executing assembly, using the Jet OLE DB provider, and turns each row into a MotorObject. The
 * constructor only builds the connection. OpenDatabase opens it and calls UpdateDataSet, which
 * runs one filtered query on Motor and unfiltered queries on nine detail and lookup tables into a
 * single DataSet. GetMotorList then reads the Motor rows and adds rotary or linear details and
 * thermal-protection values, matched by MotorID. UpdateDataSet can be called again to reload. The
 * connection stays open until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Data.OleDb;
using System.Data;

namespace Kinetix3_Configuration_Wizard
{
    public class K3MotorDatabase : IDisposable
    {
        /// <summary>
        /// Built once in the constructor and never changed afterwards.
        /// </summary>
        private string       m_databaseConStr;             // Access database Connetion String
        /// <summary>
        /// Created closed. OpenDatabase opens it, it stays open across later reloads, and only
        /// Dispose closes it.
        /// </summary>
        private OleDbConnection m_databaseCont;
        private OleDbDataAdapter m_dataAdapter;
        /// <summary>
        /// Holds every loaded table. Its tables are created in the order the queries run, and the
        /// table fields below rely on that order.
        /// </summary>
        private DataSet      m_motorDataSet;

        /// <summary>
        /// These four fields are set only at the end of a successful UpdateDataSet. Until then they
        /// are null, and GetMotorList would throw a NullReferenceException.
        /// </summary>
        private DataTable    m_motorTable;
        private DataTable    m_rotaryMotorTable;
        private DataTable    m_linearMotorTable;
        private DataTable    m_protectionTable;

        /// <summary>
        /// Does not touch the database. OpenDatabase must succeed before GetMotorList can be used.
        /// </summary>
        public K3MotorDatabase()
        {
            // build the connection string for the motor database file.
            string dataFilePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // Keeps everything up to and including the last backslash. A location ending in
            // "\\Wizard.exe" is cut back to its folder, trailing backslash kept, so the file name
            // can be appended directly.
            dataFilePath = dataFilePath.Substring(0, dataFilePath.LastIndexOf('\\') + 1);
            // The trailing semicolon ends the Data Source value so that the next property can be
            // appended after it in the connection string.
            dataFilePath += "Motors.mdb;";

            m_databaseConStr = @"Provider=Microsoft.Jet.OleDb.4.0"
                + @";Data Source=" + dataFilePath
                + " " + "Jet OLEDB:Database Password=<database-password>";
            // The DataSet and the connection are created here so that Dispose can use them even if
            // OpenDatabase was never called.
            m_motorDataSet = new DataSet("K3MotorDatabase");
            m_databaseCont = new OleDbConnection(m_databaseConStr);
        }

        /// <summary>
        /// Returns false with the exception message in exceptionStr if any query throws. Otherwise
        /// it leaves exceptionStr untouched. The queries run on m_databaseCont, which OpenDatabase
        /// opens first, and the adapter leaves an already open connection open.
        /// </summary>
        public bool UpdateDataSet(ref string exceptionStr)
        {
            bool bUpdateResult = true;

            try
            {
                OleDbCommand dbCmd = new OleDbCommand();
                StringBuilder sqlStr = new StringBuilder();

              // A row is loaded only if it meets all four fixed conditions and also the OR group
              // of model-name patterns that follows. The group ends with StandardMotor = 0, so any
              // row with that value passes the name test whatever its model name is.
              sqlStr.Append("select * from Motor "
                          + "WHERE EncoderID IN(1, 4)"
                          + " AND StartupID IN(1, 2)"
                          + " AND (CommutationID=2)"
                          + " AND (TypeID=0)");

                sqlStr.Append(" AND ((Model LIKE 'TLAR-");
                sqlStr.Append("%')");

                sqlStr.Append(" OR (Model LIKE 'MPAS-A");
                sqlStr.Append("%')");

                sqlStr.Append(" OR (Model LIKE 'LDL-");
                sqlStr.Append("%')");

                // This pattern has its own current limit: such a model passes only if its
                // ContinuousCurrent is below 16.
                sqlStr.Append(" OR ((Model LIKE 'LDC-");
                sqlStr.Append("%A')");
                sqlStr.Append(" AND (ContinuousCurrent < 16))");

                sqlStr.Append(" OR (Model LIKE 'TL-A");
                sqlStr.Append("%Bxx2')");
                sqlStr.Append(" OR (Model LIKE 'TL-A");
                sqlStr.Append("%Bxx4')");
                sqlStr.Append(" OR (Model LIKE 'TL-A");
                sqlStr.Append("%Hxx2')");
                sqlStr.Append(" OR (Model LIKE 'TL-A");
                sqlStr.Append("%Hxx4')");

                sqlStr.Append(" OR (Model LIKE 'TLY-A");
                sqlStr.Append("%Bxx2')");
                sqlStr.Append(" OR (Model LIKE 'TLY-A");
                sqlStr.Append("%Bxx4')");
                sqlStr.Append(" OR (Model LIKE 'TLY-A");
                sqlStr.Append("%Hxx2')");
                sqlStr.Append(" OR (Model LIKE 'TLY-A");
                sqlStr.Append("%Hxx4')");

                // The extra closing parenthesis ends the OR group that was opened with "((" before
                // the first model pattern.
                sqlStr.Append(" OR (StandardMotor = 0))");

                m_dataAdapter = new OleDbDataAdapter(sqlStr.ToString(), m_databaseCont);
                // Clear removes the rows but keeps the tables. On a reload, the Fill calls below
                // refill the same tables and the cached table fields stay valid.
                m_motorDataSet.Clear();
                // FillSchema with SchemaType.Source takes column types and key information from
                // the source before Fill loads the rows. The unboxing casts in the Set and Get
                // methods depend on those column types.
                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "Motor");
                m_dataAdapter.Fill(m_motorDataSet, "Motor");

                // Select Rotary Motor table.
                dbCmd.CommandText = "select * from RotaryMotor";
                // One command object is reused for every detail table. Only CommandText changes,
                // and SelectCommand is set again before each FillSchema and Fill pair.
                dbCmd.Connection  = m_databaseCont;
                m_dataAdapter.SelectCommand = dbCmd;

                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "RotaryMotor");
                m_dataAdapter.Fill(m_motorDataSet, "RotaryMotor");

                // Select Linear Motor table.
                dbCmd.CommandText = "select * from LinearMotor";
                dbCmd.Connection = m_databaseCont;
                m_dataAdapter.SelectCommand = dbCmd;

                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "LinearMotor");
                m_dataAdapter.Fill(m_motorDataSet, "LinearMotor");

                dbCmd.CommandText = "select * from Protection";
                dbCmd.Connection = m_databaseCont;
                m_dataAdapter.SelectCommand = dbCmd;

                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "Protection");
                m_dataAdapter.Fill(m_motorDataSet, "Protection");

                dbCmd.CommandText = "select * from MotorTypes";
                dbCmd.Connection = m_databaseCont;
                m_dataAdapter.SelectCommand = dbCmd;

                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "MotorTypes");
                m_dataAdapter.Fill(m_motorDataSet, "MotorTypes");

                dbCmd.CommandText = "select * from CommutationTypes";
                dbCmd.Connection = m_databaseCont;
                m_dataAdapter.SelectCommand = dbCmd;

                m_dataAdapter.FillSchema(m_motorDataSet,SchemaType.Source,"CommutationTypes");
                m_dataAdapter.Fill(m_motorDataSet,"CommutationTypes");

                dbCmd.CommandText = "select * from EncoderTypes";
                dbCmd.Connection = m_databaseCont;
                m_dataAdapter.SelectCommand = dbCmd;

                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "EncoderTypes");
                m_dataAdapter.Fill(m_motorDataSet, "EncoderTypes");

                dbCmd.CommandText = "select * from FluxSaturation";
                dbCmd.Connection = m_databaseCont;
                m_dataAdapter.SelectCommand = dbCmd;

                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "FluxSaturation");
                m_dataAdapter.Fill(m_motorDataSet, "FluxSaturation");

                dbCmd.CommandText = "select * from InductionMotor";
                dbCmd.Connection = m_databaseCont;
                m_dataAdapter.SelectCommand = dbCmd;

                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "InductionMotor");
                m_dataAdapter.Fill(m_motorDataSet, "InductionMotor");

                dbCmd.CommandText = "select * from StartupTypes";
                dbCmd.Connection = m_databaseCont;
                m_dataAdapter.SelectCommand = dbCmd;

                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "StartupTypes");
                m_dataAdapter.Fill(m_motorDataSet, "StartupTypes");

                // The indexes follow the order of the fills above: 0 Motor, 1 RotaryMotor, 2
                // LinearMotor, 3 Protection. Reordering the queries would swap these tables.
                m_motorTable       = m_motorDataSet.Tables[0];
                m_rotaryMotorTable = m_motorDataSet.Tables[1];
                m_linearMotorTable = m_motorDataSet.Tables[2];
                m_protectionTable  = m_motorDataSet.Tables[3];                
            }
            catch (System.Exception err)
            {
                // Tables filled before the failing query keep their new rows. The table fields
                // keep whatever they referred to before.
                bUpdateResult = false;
                exceptionStr  = err.Message;
            }

            return bUpdateResult;
        }


        /// <summary>
        /// Opens the connection and then loads the data. Returns true only if both steps succeed,
        /// and on failure exceptionStr holds the message from whichever step failed. Calling it
        /// while the connection is already open makes Open throw, so it then returns false.
        /// </summary>
        public bool OpenDatabase(ref string exceptionStr)
        {
            bool bOpenResult = true;
            try
            {
                // If Open throws, UpdateDataSet is never reached.
                m_databaseCont.Open();
                if (!UpdateDataSet(ref exceptionStr))
                {
                    bOpenResult = false;
                }
            }
            catch (System.Exception err)
            {
                bOpenResult = false;
                exceptionStr = err.Message;
            }

            return bOpenResult;
        }

        /// <summary>
        /// Scans LinearMotor in row order and copies the values from the first row whose MotorID
        /// matches. If no row matches, the motor's linear fields keep their defaults.
        /// </summary>
        private void SetLinearMotor(ref MotorObject motor)
        {
            for (int motorIndex = 0; motorIndex < m_linearMotorTable.Rows.Count; motorIndex++)
            {
                DataRow motorRow = m_linearMotorTable.Rows[motorIndex];

                // found the motor
                if (motor.MotorID == (int)motorRow["MotorID"])
                {
                    motor.MaximumSpeed           = (double)motorRow["MaximumSpeed"];
                    motor.LinesPerMeter          = (int)motorRow["LinesPerMeter"];
                    motor.ForceConstant          = (float)motorRow["ForceConstant"];
                    motor.Mass                   = (double)motorRow["Mass"];                    
                    // The stored value is scaled by 1000: a stored 0.032 gives 32. Each cast must
                    // match the column's exact type, or unboxing throws InvalidCastException,
                    // which also happens on a DBNull value.
                    motor.ElectricalCycleLength  = (float)(1000 * (float)motorRow["ElectricalCycleLength"]);
                    break;
                }
            }
        }

        /// <summary>
        /// Same first-match scan as SetLinearMotor, over RotaryMotor. When there is no match, the
        /// rotary fields are left unchanged.
        /// </summary>
        private void SetRotaryMotor(ref MotorObject motor)
        {
            for (int motorIndex = 0; motorIndex < m_rotaryMotorTable.Rows.Count; motorIndex++)
            {
                DataRow motorRow = m_rotaryMotorTable.Rows[motorIndex];

                // found the motor
                if (motor.MotorID == (int)motorRow["MotorID"])
                {
                    motor.MaximumSpeed         = (double)motorRow["MaximumSpeed"];
                    // The column name contains a space, unlike the other columns read here.
                    motor.TorqueConstant       = (float)motorRow["Torque Constant"];
                    motor.Inertia              = (double)motorRow["Inertia"];
                    motor.PolesPerRevolution   = (byte)motorRow["PolesPerRevolution"];
                    motor.LinesPerRevolution   = (int)motorRow["LinesPerRevolution"]; 
                    break;
                }
            }
        }

        /// <summary>
        /// Copies the four thermal-model values from the first Protection row with a matching
        /// MotorID. GetMotorList calls it only for motors whose SoftwareProtection flag is set.
        /// </summary>
        private void SetMotorProtection(ref MotorObject motor)
        {
            // get the thermal model
            for (int motorIndex = 0; motorIndex < m_protectionTable.Rows.Count; motorIndex++)
            {
                DataRow motorRow = m_protectionTable.Rows[motorIndex];

                // found the motor
                if (motor.MotorID == (int)motorRow["MotorID"])
                {
                    motor.RthWE = (double)motorRow["RthWE"];
                    motor.CthWE = (double)motorRow["CthWE"];
                    motor.RthWA = (double)motorRow["RthWA"];
                    motor.CthWA = (double)motorRow["CthWA"];                                   
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the caller's list from scratch, with one MotorObject per Motor row in table
        /// order. A list index therefore equals a row index, and the motor page uses it as the enum
        /// value of the model selector.
        /// </summary>
        public void GetMotorList(ref List<MotorObject> motorList)
        {
            motorList.Clear();
            for (int motorIndex = 0; motorIndex < m_motorTable.Rows.Count; motorIndex++)
            {
                DataRow   motorRow   = m_motorTable.Rows[motorIndex];
                MotorObject cur_motor = new MotorObject();
                cur_motor.MotorID     = (int)motorRow["MotorID"];
                cur_motor.MotorModel  = motorRow["Model"].ToString(); 
                cur_motor.MotorType   = (int)motorRow["TypeID"];
                // StandardMotor is read as a bool here, while the SQL filter compares it with 0.
                cur_motor.MotorFlag   = (bool)motorRow["StandardMotor"];
                cur_motor.ElectInductance    = (float)motorRow["Inductance"];
                cur_motor.ElectResistance    = (float)motorRow["Resistance"];
                cur_motor.ElectRatedVoltage  = (int)motorRow["RatedVoltage"];
                cur_motor.IntermittentCurrent = (float)motorRow["IntermittentCurrent"];
                cur_motor.ContinuousCurrent   = (float)motorRow["ContinuousCurrent"];

                // rotary motor
                if (0 == cur_motor.MotorType)
                {
                    // A MotorType of 0 takes the rotary detail table. Any other value takes the
                    // linear one.
                    SetRotaryMotor(ref cur_motor);
                }
                else
                {
                    SetLinearMotor(ref cur_motor);
                }

                cur_motor.EncoderType = (int)motorRow["EncoderID"];
                // EncoderID 4 marks the motor for automatic identification. Every other encoder ID
                // leaves MotorAutoIdent at its default.
                if (4 == cur_motor.EncoderType)
                {
                    cur_motor.MotorAutoIdent = true;
                }

                cur_motor.HallInputOffset = (float)motorRow["HallInputOffset"];
                cur_motor.StartupID       = (int)motorRow["StartupID"];
                cur_motor.IntegralLimits       = (bool)motorRow["IntegralLimits"];
                cur_motor.IntegralThermostat       = (bool)motorRow["IntegralThermostat"];
                cur_motor.SWProtection             = (bool)motorRow["SoftwareProtection"];
                // Protection values are looked up only when SoftwareProtection is true. Otherwise
                // the Rth and Cth fields keep their defaults.
                if (cur_motor.SWProtection)
                {
                    SetMotorProtection(ref cur_motor);
                }

                motorList.Add(cur_motor);                
            }
        }

        /// <summary>
        /// Clears the loaded rows and closes the connection if it is open. The DataSet, adapter and
        /// connection objects are not disposed here.
        /// </summary>
        public void Dispose()
        {
            // make sure the database has been cleared.
            if (m_motorDataSet != null)
            {
                m_motorDataSet.Clear();
            }

            // The state check prevents a Close call on a connection that OpenDatabase never
            // opened.
            if (ConnectionState.Open == m_databaseCont.State)
            {
                m_databaseCont.Close();
            }

            GC.SuppressFinalize(this);
        }
    }
}
