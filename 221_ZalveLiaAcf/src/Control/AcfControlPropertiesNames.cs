namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// Properties names in ACF.
    /// </summary>
    /// <note type="note">
    /// Prefer considering using direct properties name instead of these constants.
    /// These constants will removed in future update.
    /// </note>
    public static class AcfControlPropertiesNames
    {
        /// <summary>
        /// Name of properties for instructions.
        /// </summary>
        #region Property names

        public const string Equivalent = "equivalent";

        /// <summary>
        /// Step flag properties for init.
        /// </summary>
        public const string IsInitial = "isInitial";

        /// <summary>
        /// Step name.
        /// </summary>
        public const string Step = "step";

        /// <summary>
        /// Action qualifier properties for SFC action call.
        /// </summary>
        public const string ActionQualifier = "actionQualifier";

        /// <summary>
        /// Duration indicator properties for SFC action call.
        /// </summary>
        public const string Duration = "duration";

        /// <summary>
        /// Indicator indicator properties for SFC action call.
        /// </summary>
        public const string Indicator = "indicator";

        /// <summary>
        /// Action call properties for SFC action call.
        /// </summary>
        public const string Action = "action";

        /// <summary>
        /// Sequence qualifier properties for ST sequence.
        /// </summary>
        public const string SequenceQualifier = "qualifier";

        /// <summary>
        /// Start delay properties for ST start sequence.
        /// </summary>
        public const string Priority = "priority";

        /// <summary>
        /// Jump condition properties for ST jump.
        /// </summary>
        public const string Expression = "expression";

        /// <summary>
        /// Call function properties for ST call.
        /// </summary>
        public const string CalledPou = "calledPou";

        /// <summary>
        /// Comment properties for ST comment.
        /// </summary>
        public const string Text = "text";

        /// <summary>
        /// Variable to assign properties for LD coil assignment.
        /// </summary>
        public const string CoilOutVariable = "coilOutVariable";

        /// <summary>
        /// Coil modifier properties for LD coil assignment.
        /// </summary>
        public const string CoilModifier = "coilModifier";

        /// <summary>
        /// Contact modifier properties for LD contact.
        /// </summary>
        public const string ContactModifier = "contactModifier";

        /// <summary>
        /// Variable properties for LD contact.
        /// </summary>
        public const string Reference = "Reference";

        /// <summary>
        /// Assigned data properties for FBD assignment.
        /// </summary>
        public const string AssignmentData = "assignedData";

        /// <summary>
        /// Assigned expression properties for FBD assignment.
        /// </summary>
        public const string AssignmentExpression = "assignedExpression";

        /// <summary>
        /// Call function name properties for LD and FBD call.
        /// </summary>
        public const string CalledPouName = "calledPouName";

        /// <summary>
        /// Specific call instance name properties for LD and GBD call.
        /// </summary>
        public const string CalledInstanceName = "calledInstanceName";

        /// <summary>
        /// Additional input properties for LD and FBD call.
        /// </summary>
        public const string AdditionalEn = "AdditionalEN";

        /// <summary>
        /// Additional output properties for LD and FBD call.
        /// </summary>
        public const string AdditionalEno = "AdditionalENO";

        /// <summary>
        /// Label name properties for LD and FBD label.
        /// </summary>
        public const string LabelName = "labelName";

        /// <summary>
        /// Label call properties for LD and FBD return.
        /// </summary>
        public const string Label = "label";

        /// <summary>
        /// Condition properties for LD and FBD return.
        /// </summary>
        public const string Condition = "condition";

        /// <summary>
        /// Nested statement properties for LD conditional rung.
        /// </summary>
        public const string NestedStatement = "nestedStatement";

        /// <summary>
        /// Left part properties for FBD jump.
        /// </summary>
        public const string Left = "left";

        /// <summary>
        /// Right part properties for FBD jump.
        /// </summary>
        public const string Right = "right";

        /// <summary>
        /// Variable properties for FBD jump.
        /// </summary>
        public const string Variable = "variable";

        /// <summary>
        /// Event properties for LD <see cref="IAcfUpLink"/> and 
        /// <see cref="IAcfDownLink"/>.
        /// </summary>
        public const string Event = "Event";

        /// <summary>
        /// On sfc call only, name of the macro to be called.
        /// </summary>
        public const string CalledSfcMacroName = "CalledSfcMacroName";
        /// <summary>
        /// On sfc call only, name of the macro to be called.
        /// </summary>
        public const string CalledSfcMacro = "CalledSfcMacro";
        #endregion
    }
}
