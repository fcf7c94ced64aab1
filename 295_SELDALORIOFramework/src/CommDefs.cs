/*
 * Holds fixed GUID page IDs, one per configuration page, grouped by name prefix. Static
 * initializers build each Guid from its text once, when the class is first touched. The values act
 * as identities, so editing a string turns it into a different ID.
 */
using System;
namespace SELDALOR.IOFramework
{
    public class CommDefs
    {
        /// <summary>
        /// The general, generic-config and unknown-module pages each get a single ID here.
        /// </summary>
        public static Guid GeneralPageID = new Guid("99B555AF-A0EE-4f02-9266-15596834D4FC");
        public static Guid GenericConfigPageID = new Guid("5EAFF4E7-04E9-4CDA-89C6-FD91802A4684");
        public static Guid UnknownMoudlePageID = new Guid("460315C8-2A02-48B5-8B03-D85335F5B80B");

        /// <summary>
        /// The OF4 group has four IDs numbered 0 to 3, one per page; the IF4 group below follows
        /// the same pattern.
        /// </summary>
        public static Guid OF4Page0IDStr = new Guid("021912DA-A320-4DF3-90AF-4F456AFA66F6");
        public static Guid OF4Page1IDStr = new Guid("2B9184DA-46F2-456A-A6C4-C0F9AD52AA85");
        public static Guid OF4Page2IDStr = new Guid("465C3B8D-3115-460B-A647-19F4D15A2FDF");
        public static Guid OF4Page3IDStr = new Guid("F23CEEDC-DD24-44CA-B599-F8D12A5725AC");

        public static Guid IF4Page0ID = new Guid("2D3EE24F-7183-4e3a-8677-734664DBC02F");
        public static Guid IF4Page1ID = new Guid("EEDDE336-BD20-4317-B536-0C072D4EF577");
        public static Guid IF4Page2ID = new Guid("E418CFDA-0A16-4529-9A73-DFDCF0560FC2");
        public static Guid IF4Page3ID = new Guid("DF393E6B-7645-4d59-AE67-0DDA5EE791B6");

        /// <summary>
        /// The IF8 group runs from page 0 to page 7, eight IDs in all.
        /// </summary>
        public static Guid IF8Page0ID = new Guid("A72FCD83-1A82-465c-97C2-2B41DFDE993A");
        public static Guid IF8Page1ID = new Guid("F6EDE4BE-6AA5-4fa2-9F69-184301C0608E");
        public static Guid IF8Page2ID = new Guid("D72F3268-BEDB-4c38-9172-F4F4FEB3BDDA");
        public static Guid IF8Page3ID = new Guid("F2F0556E-27F2-4e83-9F65-E27A172EB78D");
        public static Guid IF8Page4ID = new Guid("A8489465-7CB9-4b69-94FD-4E349453D1B7");
        public static Guid IF8Page5ID = new Guid("DFCE3B6E-3FEA-4874-AA21-FD7E64AC472F");
        public static Guid IF8Page6ID = new Guid("A6502B1B-368A-437f-9324-55547F9CFE40");
        public static Guid IF8Page7ID = new Guid("39F3DC26-EA87-4c09-97B5-79FF47607FC2");

        /// <summary>
        /// IQ16 and IQ32 each have one page ID, with no page number in the name.
        /// </summary>
        public static Guid IQ16PageID = new Guid("ED2DD4BF-882D-4ae1-9E64-A1AB3BD7374A");
        public static Guid IQ32PageID = new Guid("D28556D4-C2CD-4c67-B0EA-93FF1651F10E");

        /// <summary>
        /// The IRT4 group again has four IDs, pages 0 to 3.
        /// </summary>
        public static Guid IRT4Page0ID = new Guid("B7383479-D099-4451-8E17-062D64936119");
        public static Guid IRT4Page1ID = new Guid("89D647E4-D8FC-40E8-8DFB-A70D9A3A946E");
        public static Guid IRT4Page2ID = new Guid("275049C9-7A0C-4A6D-BBDC-633CBCEFB9F2");
        public static Guid IRT4Page3ID = new Guid("75FDA9F5-0B19-42E1-942B-EF2EEF464BC9");
    }
}
