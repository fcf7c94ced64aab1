namespace ZalveLia.ObviFen.Workbench.DeviceView.Model
{
    /// <summary>
    /// One line of the target features page: a feature's name and its value as text
    /// (Isa5TargetInfo.Features).
    /// </summary>
    public class Isa5TargetFeatureInfo
    {
        public Isa5TargetFeatureInfo(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }
    }
}
