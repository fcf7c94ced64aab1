namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// The comment files exported beside a legacy project: address descriptions (.EAS),
    /// instruction comments (.EIC), rung descriptions (.ERP) and symbol groups (.ESG).
    /// </summary>
    public enum CommentFileType
    {
        Eas,
        Eic,
        Erp,
        Esg
    }
}
