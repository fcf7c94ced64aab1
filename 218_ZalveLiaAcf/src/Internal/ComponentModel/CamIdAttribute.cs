/*
 * Defines a MEF metadata attribute that carries a CamId string. Because AllowMultiple is set,
 * repeated values can be collected into an array.
 */
using System;
using System.ComponentModel.Composition;

namespace ZalveLia.Acf.Internal.ComponentModel
{
    [MetadataAttribute, AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class CamIdAttribute : Attribute
    {
        public CamIdAttribute(string camId)
        {
            this.CamIds = camId;
        }

        public string CamIds { get; set; }
    }

}
