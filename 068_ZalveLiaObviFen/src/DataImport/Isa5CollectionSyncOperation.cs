namespace ZalveLia.ObviFen.DataImport
{
    /// <summary>
    /// Function used by DataImport classes to manage dependency with collection class.
    /// </summary>
    public delegate void Isa5CollectionSyncOperation(ZalveLia.Acf.IAcfCollection collection, ZalveLia.Acf.IAcfElement element);

}
