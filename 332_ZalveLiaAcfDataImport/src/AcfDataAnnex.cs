/*
 * Pairs an identifier of a definition row with an arbitrary body object and a recorded body type,
 * all set by AcfDataBox.AddNewAnnex. The properties do no checks, and the body must be
 * serializable for the annex to serialize.
 */
using System;
using ZalveLia.Acf.Core.DistributedComponents;

namespace ZalveLia.Acf.DataImport
{
    // BOXED OBJECTS
    [Serializable()]
    public class AcfDataAnnex
    {
        private AcfDataTableRowIdentifier _definition;
        private Object _body;
		private Type _bodyType;
        
        public AcfDataAnnex()
        {
        }

		public Type BodyType
		{
			get { return _bodyType; }
			set { _bodyType = value; }
		}

        public AcfDataTableRowIdentifier Definition
        {
            get { return _definition; }
            set { _definition = value; }
        }

        public Object Body
        {
            get { return _body; }
            set { _body = value; }
        }
    }
}
