namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// Represents a parameter status event model.
    /// </summary>
    public interface IParameterStatusEventModel
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the number.
        /// </summary>
        int Number { get; }

        /// <summary>
        /// Gets the parameter value.
        /// </summary>
        IParameterStatusEventValue ParameterValue { get; }
    }
}
