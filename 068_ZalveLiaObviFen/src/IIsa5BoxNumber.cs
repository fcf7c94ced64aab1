using

 ZalveLia.ObviFen;



namespace ZalveLia.ObviFen

{
    /// <summary>

    /// Interface to be implemented by all elements supporting a <see cref="IIsa5BoxNumber.BoxNumber"/> property.

    /// </summary>

    public interface IIsa5BoxNumber

    {

        /// <summary>

        /// Gets or sets the BoxNumber of an element.

        /// </summary>

        int BoxNumber { get; set; }

    }

}
