using System;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// The outcome of one check of an element: the element, a message and whether it passed.
    /// </summary>
    [Serializable]
    public class AcfValidationResult : IAcfValidationResult
    {
        public AcfValidationResult(IAcfElement source, string message, bool isValid)
            : this(source, message, null, isValid)
        {
        }

        public AcfValidationResult(IAcfElement source, string message, string tag, bool isValid)
        {
            Source = source;
            Message = message;
            Tag = tag;
            IsValid = isValid;
        }

        public IAcfElement Source { get; private set; }

        public string Message { get; private set; }

        public string Tag { get; private set; }

        public bool IsValid { get; private set; }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public override string ToString()
        {
            return Message;
        }
    }
}
