/*
 * Loads a Jet OLE DB database file that sits beside the executing assembly into an in-memory
 * DataSet, then turns its motor rows into MotorObject instances. The constructor only builds the
 * connection string and the connection. OpenDatabase opens the connection and calls UpdateDataSet,
 * which refills the DataSet and caches four of its tables. GetMotorList must therefore run after a
 * successful OpenDatabase: it walks the cached motor table and, for each row, looks up rotary or
 * linear detail rows by MotorID, plus protection rows when the row asks for them. Dispose empties
 * the DataSet and closes the connection if it is open.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Reflection;
using System.Collections.Generic;

namespace Kinetix3_Setup_Wizard
{
    public class K3MotorDatabase : IDisposable
    {
        string m_databaseConStr;

        OleDbConnection m_databaseCont;

        OleDbDataAdapter m_dataAdapter;

        /// <summary>
        /// Holds every table filled by UpdateDataSet; the position of each table in the set follows
        /// the order of the Fill calls.
        /// </summary>
        DataSet m_motorDataSet;

        /// <summary>
        /// These are set by position from m_motorDataSet at the end of UpdateDataSet, so they stay
        /// null until it succeeds, and the lookup methods fail if called before then.
        /// </summary>
        DataTable m_motorTable;
        DataTable m_rotaryMotorTable;
        DataTable m_linearMotorTable;
        DataTable m_protectionTable;

        public K3MotorDatabase()
        {
            string databaseDir;

            databaseDir = Assembly.GetExecutingAssembly().Location;
            // Keeps the directory part with its trailing backslash, so the database is found
            // beside the assembly and not in the working directory; e.g. C:\App\Wizard.exe becomes
            // C:\App\.
            databaseDir = databaseDir.Substring(0, databaseDir.LastIndexOf('\\') + 1);
            // The trailing semicolon ends the Data Source entry, so the clause appended below is
            // read as a separate connection string keyword.
            databaseDir += "Motors.mdb;";

            m_databaseConStr = "Provider=Microsoft.Jet.OleDb.4.0;Data Source=";
            m_databaseConStr += databaseDir;
            m_databaseConStr += " Jet OLEDB:Database Password=<DATABASE_PASSWORD>";

            m_motorDataSet = new DataSet("K3MotorDatabase");

            // The connection is only created here; OpenDatabase opens it.
            m_databaseCont = new OleDbConnection(m_databaseConStr);
        }

        /// <summary>
        /// Fills the shared DataSet from each query through one adapter and reports failure through
        /// the return value and exceptionStr rather than by throwing. If an exception occurs part
        /// way, the tables filled so far stay in the DataSet, and the cached table fields keep
        /// their earlier values, because they are assigned only at the end.
        /// </summary>
        public bool UpdateDataSet(ref string exceptionStr)
        {
            bool ret = true;
            try
            {
                OleDbCommand cmd = new OleDbCommand();
                StringBuilder cmdSqlStr = new StringBuilder();

                // A Motor row passes only with EncoderID 1 or 4, StartupID 1 or 2, CommutationID 2
                // and TypeID 0, and only if its Model matches one of the patterns below or its
                // StandardMotor is 0. An LDC- model ending in A must also have a ContinuousCurrent
                // below 16.
                cmdSqlStr.Append(@"select * from Motor WHERE EncoderID IN(1, 4) AND StartupID IN(1, 2) AND (CommutationID=2) AND (TypeID=0)");
                cmdSqlStr.Append(@" AND ((Model LIKE 'TLAR-" + "%')");//TLAR
                cmdSqlStr.Append(@" OR (Model LIKE 'MPAS-A" + "%')");//MPA
                cmdSqlStr.Append(@" OR (Model LIKE 'LDL-" + "%')");//LDL
                cmdSqlStr.Append(@" OR ((Model LIKE 'LDC-" + "%A')");

                cmdSqlStr.Append(@" AND (ContinuousCurrent < 16))");//A型は電流16A未満
                cmdSqlStr.Append(@" OR (Model LIKE 'TL-A" + "%Bxx2')");//TL
                cmdSqlStr.Append(@" OR (Model LIKE 'TL-A" + "%Bxx4')");//TL
                cmdSqlStr.Append(@" OR (Model LIKE 'TL-A" + "%Hxx2')");//TL
                cmdSqlStr.Append(@" OR (Model LIKE 'TL-A" + "%Hxx4')");//TL
                cmdSqlStr.Append(@" OR (Model LIKE 'TLY-A" + "%Bxx2')");//TLY
                cmdSqlStr.Append(@" OR (Model LIKE 'TLY-A" + "%Bxx4')");
                cmdSqlStr.Append(@" OR (Model LIKE 'TLY-A" + "%Hxx2')");
                cmdSqlStr.Append(@" OR (Model LIKE 'TLY-A" + "%Hxx4')");
                cmdSqlStr.Append(@" OR (StandardMotor = 0))");//仕様外モータ
                m_dataAdapter = new OleDbDataAdapter(cmdSqlStr.ToString(), m_databaseCont);
                // Clearing first keeps a repeated call from piling rows on top of the old ones.
                // FillSchema before each Fill gives the table its source column types, which the
                // unboxing casts in the lookup methods rely on.
                m_motorDataSet.Clear();
                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "Motor");
                m_dataAdapter.Fill(m_motorDataSet, "Motor");

                // One OleDbCommand object serves every later table; only its text changes, so each
                // query has to be set just before its own FillSchema and Fill.
                cmd.CommandText = "select * from RotaryMotor";
                cmd.Connection = m_databaseCont;
                m_dataAdapter.SelectCommand = cmd;
                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "RotaryMotor");
                m_dataAdapter.Fill(m_motorDataSet, "RotaryMotor");

                cmd.CommandText = "select * from LinearMotor";
                cmd.Connection = m_databaseCont;
                m_dataAdapter.SelectCommand = cmd;
                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "LinearMotor");
                m_dataAdapter.Fill(m_motorDataSet, "LinearMotor");

                cmd.CommandText = "select * from Protection";
                cmd.Connection = m_databaseCont;
                m_dataAdapter.SelectCommand = cmd;
                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "Protection");
                m_dataAdapter.Fill(m_motorDataSet, "Protection");

                cmd.CommandText = "select * from MotorTypes";
                cmd.Connection = m_databaseCont;
                m_dataAdapter.SelectCommand = cmd;
                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "MotorTypes");
                m_dataAdapter.Fill(m_motorDataSet, "MotorTypes");

                cmd.CommandText = "select * from CommutationTypes";
                cmd.Connection = m_databaseCont;
                m_dataAdapter.SelectCommand = cmd;
                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "CommutationTypes");
                m_dataAdapter.Fill(m_motorDataSet, "CommutationTypes");

                cmd.CommandText = "select * from EncoderTypes";
                cmd.Connection = m_databaseCont;
                m_dataAdapter.SelectCommand = cmd;
                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "EncoderTypes");
                m_dataAdapter.Fill(m_motorDataSet, "EncoderTypes");

                cmd.CommandText = "select * from FluxSaturation";
                cmd.Connection = m_databaseCont;
                m_dataAdapter.SelectCommand = cmd;
                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "FluxSaturation");
                m_dataAdapter.Fill(m_motorDataSet, "FluxSaturation");

                cmd.CommandText = "select * from InductionMotor";
                cmd.Connection = m_databaseCont;
                m_dataAdapter.SelectCommand = cmd;
                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "InductionMotor");
                m_dataAdapter.Fill(m_motorDataSet, "InductionMotor");

                cmd.CommandText = "select * from StartupTypes";
                cmd.Connection = m_databaseCont;
                m_dataAdapter.SelectCommand = cmd;
                m_dataAdapter.FillSchema(m_motorDataSet, SchemaType.Source, "StartupTypes");
                m_dataAdapter.Fill(m_motorDataSet, "StartupTypes");

                // The indexes depend on the Fill order above: Motor, RotaryMotor, LinearMotor and
                // Protection are the first four tables added.
                m_motorTable = m_motorDataSet.Tables[0];
                m_rotaryMotorTable = m_motorDataSet.Tables[1];
                m_linearMotorTable = m_motorDataSet.Tables[2];
                m_protectionTable = m_motorDataSet.Tables[3];
            }
            catch (Exception ex)
            {
                ret = false;
                exceptionStr = ex.Message;
            }
            return ret;
        }

        /// <summary>
        /// Opens the connection and then loads the tables. Either failure returns false with the
        /// message in exceptionStr. A second call while the connection is already open throws
        /// inside the try, so it also returns false.
        /// </summary>
        public bool OpenDatabase(ref string exceptionStr)
        {
            bool ret = true;
            try
            {
                m_databaseCont.Open();
                if( ! UpdateDataSet(ref exceptionStr) )
                {
                    ret = false;
                }
            }
            catch (Exception ex)
            {
                ret = false;
                exceptionStr = ex.Message;
            }
            return ret;
        }

        //===============================================
        void SetLinearMotor(ref MotorObject motor)
        {
            // A linear scan for the first LinearMotor row whose MotorID matches; with no match,
            // the motor keeps the values it already had.
            int i;
            DataRow motorRow;
            int motorId = motor.MotorID;

            for (i = 0; i < m_linearMotorTable.Rows.Count; i++)
            {
                motorRow = m_linearMotorTable.Rows[i];
                if (motorId == (int)motorRow["MotorID"])
                {
                    // Each cast unboxes, so the column must hold exactly the type written (double,
                    // int or float); a different type or a DBNull value throws
                    // InvalidCastException.
                    motor.MaximumSpeed = ((double)motorRow["MaximumSpeed"]);
                    motor.LinesPerMeter = (int)motorRow["LinesPerMeter"];
                    motor.ForceConstant = ((float)motorRow["ForceConstant"]);
                    motor.Mass = ((double)motorRow["Mass"]);
                    // The stored length is scaled by 1000 before it is kept; e.g. 0.032 becomes
                    // 32.
                    motor.ElectricalCycleLength = 1000 * (float)motorRow["ElectricalCycleLength"];
                    break;
                }
            }
        }

        //===============================================
        void SetRotaryMotor(ref MotorObject motor)
        {
            // The same first-match scan as SetLinearMotor, run over RotaryMotor; the torque column
            // name contains a space and must be spelled exactly.
            int i;
            DataRow motorRow;
            int motorId = motor.MotorID;

            for (i = 0; i < m_rotaryMotorTable.Rows.Count; i++)
            {
                motorRow = m_rotaryMotorTable.Rows[i];
                if (motorId == (int)motorRow["MotorID"])
                {
                    motor.MaximumSpeed = (double)motorRow["MaximumSpeed"];
                    motor.TorqueConstant = (float)motorRow["Torque Constant"];
                    motor.Inertia = (double)motorRow["Inertia"];
                    // This cast unboxes as byte, so the column must be stored as a byte-sized
                    // type.
                    motor.PolesPerRevolution = (byte)motorRow["PolesPerRevolution"];
                    motor.LinesPerRevolution = (int)motorRow["LinesPerRevolution"];
                    break;
                }
            }
        }

        //===============================================
        void SetMotorProtection(ref MotorObject motor)
        {
            // Copies the four thermal values from the first Protection row with a matching
            // MotorID; if there is none, they stay unchanged.
            int i;
            DataRow motorRow;
            int motorId = motor.MotorID;

            for (i = 0; i < m_protectionTable.Rows.Count; i++)
            {
                motorRow = m_protectionTable.Rows[i];
                if (motorId == (int)motorRow["MotorID"])
                {
                    motor.RthWE = (double)motorRow["RthWE"];
                    motor.CthWE = (double)motorRow["CthWE"];
                    motor.RthWA = (double)motorRow["RthWA"];
                    motor.CthWA = (double)motorRow["CthWA"];
                    break;
                }
            }
        }

        //==============================================
        public void GetMotorList(ref List<MotorObject> motorList)
        {
            // Rebuilds the caller's list from the cached Motor table, with one MotorObject per row
            // in table order. If a cast fails on a row, the exception leaves the method and the
            // list holds only the motors added before that row.
            int k;

            DataRow currentRow;
            MotorObject cMotor;

            motorList.Clear();

            for (k = 0; k < m_motorTable.Rows.Count; k++)
            {
                cMotor = new MotorObject();
                currentRow = m_motorTable.Rows[k];

                cMotor.MotorID = (int)currentRow["MotorID"];
                cMotor.MotorModel = currentRow["Model"].ToString();
                cMotor.MotorType = (int)currentRow["TypeID"];
                cMotor.MotorFlag = (bool)currentRow["StandardMotor"];
                cMotor.ElectInductance = (float)currentRow["Inductance"];
                cMotor.ElectResistance = (float)currentRow["Resistance"];
                cMotor.ElectRatedVoltage = (int)currentRow["RatedVoltage"];
                cMotor.IntermittentCurrent = ((float)currentRow["IntermittentCurrent"]);
                cMotor.ContinuousCurrent = ((float)currentRow["ContinuousCurrent"]);

                // TypeID 0 takes its details from the rotary table; any other value takes them
                // from the linear table.
                if (0 == cMotor.MotorType)
                {
                    SetRotaryMotor(ref cMotor);
                }
                else
                {
                    SetLinearMotor(ref cMotor);
                }

                cMotor.EncoderType = (int)currentRow["EncoderID"];
                // Only EncoderID 4 turns MotorAutoIdent on; any other encoder value leaves it at
                // its default.
                if (4 == cMotor.EncoderType)
                {
                    cMotor.MotorAutoIdent = true;
                }

                cMotor.HallInputOffset = (float)currentRow["HallInputOffset"];

                cMotor.StartupID = (int)currentRow["StartupID"];

                cMotor.IntegralLimits = (bool)currentRow["IntegralLimits"];
                cMotor.IntegralThermostat = (bool)currentRow["IntegralThermostat"];
                cMotor.SWProtection = (bool)currentRow["SoftwareProtection"];
                // Protection rows are looked up only for motors with software protection set; the
                // others keep their default thermal values.
                if (cMotor.SWProtection)
                {
                    SetMotorProtection(ref cMotor);
                }

                motorList.Add(cMotor);
            }
        }

        //===============================================
        public void Dispose()
        {
            // Empties the DataSet and closes the connection only if it is not already closed, so
            // Dispose also works when OpenDatabase was never called.
            if (null != m_motorDataSet)
            {
                m_motorDataSet.Clear();
            }
            if (ConnectionState.Closed != m_databaseCont.State)
            {
                m_databaseCont.Close();
            }
            GC.SuppressFinalize(this);
        }
    }
}
