/*
 * Stores a parameter's name, number and value for a status event. Each is set only through its Set
 * method with no checks, so unset properties stay null or 0.
 */
using LORLEVEX.DrivePresentationModels.PresentationModels;

namespace LORLEVEX.DrivePresentationModels.PresentationModelMocks
{
    public class MockParameterStatusEventModel : IParameterStatusEventModel
    {
        #region Properties

        public string Name { get; private set; }

        public int Number { get; private set; }

        public IParameterStatusEventValue ParameterValue { get; private set; }

        #endregion Properties

        #region Integration Methods

        public void SetName(string name)
        {
            Name = name;
        }

        public void SetNumber(int number)
        {
            Number = number;
        }

        public void SetValue(IParameterStatusEventValue value)
        {
            ParameterValue = value;
        }

        #endregion Integration Methods
    }
}
