namespace ZalveLia.ObviFen.Control
{
    using Acf;
    using Acf.Control;


    /// <summary>
    /// An ZalveLia 5 corner
    /// </summary>
    public class Isa5Corner : Isa5Operator, IAcfCorner
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5Corner"/> class.
        /// </summary>
        /// <param name="bodyLines">The body lines.</param>
        public Isa5Corner(string[] bodyLines)
            : base(bodyLines)
        {
        }

        /// <summary>
        /// core method to create identifier for element
        /// </summary>
        /// <returns>persist identifier</returns>
        protected override AcfPersistId CreateIdCore()
        {
            // Corners need their own persist id type so they are not taken for an operator of the
            // same name.
            return new Isa5CornerPersistId(Name);
        }
    }
}
