/*
 * One cross reference: a language container, a System.Drawing.Point location, an IAcfPou and an
 * assignment, with identity from IAcfPersistId.
 */
namespace ZalveLia.Workbench.Aam.CrossReference
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    
    public interface IWbCrossReferenceInfo : IAcfPersistId, IAcfId
    {
        IAcfLanguageContainer LanguagePouContainer { get; }
        System.Drawing.Point LocationCoordinate { get;}
        IAcfPou ReferencePou { get; }
        IWbCrossReferenceInfoAssignment Assignment { get; }
    }
}
