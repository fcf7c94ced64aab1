using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using ZalveLia.MLConverter.Globalization;
using ZalveLia.MLConverter.MicroLogix1000Parser;

namespace ZalveLia.MLConverter.Mapping
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class InstructionMappingMicroLogixCcwVersionInstruction
    {
        private Rule[] ruleField;

        private Condition[] conditionsField;

        private string mLNameField;

        /// <remarks/>
        [XmlElementAttribute("Rule", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Rule[] Rule
        {
            get
            {
                return this.ruleField;
            }
            set
            {
                this.ruleField = value;
            }
        }

        /// <remarks/>
        [XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItemAttribute("Condition", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public Condition[] Conditions
        {
            get
            {
                return this.conditionsField;
            }
            set
            {
                this.conditionsField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string MLName
        {
            get
            {
                return this.mLNameField;
            }
            set
            {
                this.mLNameField = value;
            }
        }

        [XmlIgnore()]
        public MappingInterruptDefinition InterruptDefinition { get; set; }

        [XmlIgnore()]
        public string FolderPathLocation
        {
            set
            {
                Condition[] conditions = Conditions;
                if (conditions != null)
                {
                    foreach (Condition condition in conditions)
                    {
                        if (condition != null && condition.Exchange != null && condition.Exchange.File != null)
                        {
                            condition.Exchange.File.FolderPathLocation = value;
                            if (condition.Exchange.DependencyFiles != null)
                            {
                                foreach (WrapperFile file in condition.Exchange.DependencyFiles)
                                {
                                    if (file != null)
                                    {
                                        file.FolderPathLocation = value;
                                    }
                                }
                            }
                            if (condition.Additionals != null)
                            {
                                foreach (Additional additionals in condition.Additionals)
                                {
                                    if (additionals != null)
                                    {
                                        additionals.Exchange.File.FolderPathLocation = value;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// as separate instruction with directly same name as we have in micrologix.
        /// </summary>
        [XmlIgnore]
        public int NumberOfUsage { get; set; }

        /// <summary>
        /// Get rule from best condition.
        /// </summary>
        /// <param name="instructionSlc"></param>
        /// <returns></returns>
        public Tuple<Rule, Condition> GetRule(Instruction instructionSlc = null)
        {
            Rule rule = null;
            Condition rCond = null;
            if (instructionSlc != null && instructionSlc.ArgList != null
                 && Conditions != null && Conditions.Length > 0)
            {
                //判断条件。
                foreach (Condition condition in Conditions.Where((conditionParam) => ((conditionParam != null) && (conditionParam.Clauses != null))))
                {
                    Rule andRule = null;
                    Condition andCond = null;
                    foreach (Clause clause in condition.Clauses.Where((decision) => (decision != null)).OrderBy((decision) => decision.EAndOr))
                    {

                        string microLogixVariable = GetMicroLogixVariableTokenValueByMlOrder(instructionSlc, clause.NParameterMLOrder);
                        
                        if (!string.IsNullOrEmpty(microLogixVariable))
                        {
                            IDictionary<VariableNamePart, string> variableNameParts = new MicroLogixVariable(microLogixVariable).SplittedParts;
                            bool isFileTypeResidenceMatch = string.IsNullOrEmpty(clause.FileIndicator) || clause.FileIndicator.Equals(variableNameParts[VariableNamePart.FileIndicator], StringComparison.InvariantCultureIgnoreCase);
                            if (isFileTypeResidenceMatch)
                            {
                                bool isDataTypeMatch = DataTypeMatch.IsDataTypeMatchByRs500OrCcw(clause.DataType, variableNameParts);

                                if (isDataTypeMatch && string.IsNullOrEmpty(clause.MicroLogixVariableName))
                                {
                                    rule = FindRuleByCondition(condition);
                                }
                                else
                                {
                                    if (clause.MicroLogixVariableName == microLogixVariable)
                                    {
                                        rule = FindRuleByCondition(condition);
                                    }
                                    else if (string.IsNullOrEmpty(clause.DataType))
                                    {
                                        // no data type specific.
                                        rule = FindRuleByCondition(condition);
                                    }
                                }
                            }

                            if (clause.EAndOr == AndOr.And)
                            {
                                // we remember for next loop.
                                andRule = rule;
                                andCond = condition;
                                if (rule == null)
                                {
                                    // no more reason to continue.
                                    break;
                                }

                                // test next parameter to see if we find a and rule and condition.
                                rule = null;
                                continue;
                            }
                            // not and and already found a rule, done.
                            if (rule != null)
                            {
                                // keep the condition associated to rule found.
                                rCond = condition;
                                break;
                            }
                        }
                    }

                    // we found a pair of And in previous loop, and we pick the rule and condition.
                    if (andRule != null)
                    {
                        rule = andRule;
                        rCond = andCond;
                    }

                    if (rule != null)
                    {
                        break;
                    }
                }
            }

            // attention: rule and condition optimisation simple.
            if (rule == null)
            {
                rule = Rule.First();
                rule.IgnoreMessageForComparatorsArithmetixOperations = DataTypeMatch.IsParametersValidInCcw(instructionSlc);
                rCond = FindCondition(rule);
            }
            else
            {
                // reset value for next conversion in case we use also object cache.
                rule.IgnoreMessageForComparatorsArithmetixOperations = false;
            }

            // increment the number of uses, used in the where used tool we have implemented.
            // warn the user that a UDFB wrapper must be used.
            if (rCond != null)
            {
                //attention: this instant is a only required for optimisation process in use in the Where used tool we have made.
                rCond.NumberOfUses++;

                if (!rCond.IsDirectMapping && DoesOneConditionHasDirectMapping() && instructionSlc != null && instructionSlc.TokOptCode != null)
                {
                    string name = string.Format(ConversionReportResource.InstructionConvertedtoUDFBWrapper, instructionSlc.TokOptCode.TokValue, rCond.Name);
                    ResourceAndMessage value = new ResourceAndMessage(ConversionReportResource.InstructionConvertedtoUDFBWrapper, name);
                    rule.MessagesToReport.Messages.Add(value);
                }
            }
            return new Tuple<Rule, Condition>(rule, rCond);
        }

        /// <summary>
        /// check if one condition has direct mapping.
        /// </summary>
        /// <returns></returns>
        private bool DoesOneConditionHasDirectMapping()
        {
            int oneConditionDirectMappingFound = 0;
            // 如果没有条件定义。
            if ((Conditions == null) || (Conditions.Length == 0))
            {
                oneConditionDirectMappingFound = 1;
            }
            // 检查是否有直接映射。
            else
            {
                foreach (Condition condition in Conditions)
                {
                    if (condition.IsDirectMapping)
                    {
                        oneConditionDirectMappingFound = 1;
                        break;
                    }
                }
            }
            if (oneConditionDirectMappingFound == 0)
            {
                foreach (Rule rule in Rule)
                {
                    bool found = false;
                    if (Conditions != null)
                    {
                        foreach (Condition condition in Conditions)
                        {
                            // 如果找到规则吻合则标志为true.
                            if (condition.Rule.Equals(rule.Name, StringComparison.InvariantCultureIgnoreCase))
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                    // 如果没有找到而吻合则增加1个。
                    if (!found)
                    {
                        oneConditionDirectMappingFound = 1;
                        break;
                    }
                }
            }
            return (oneConditionDirectMappingFound > 0);
        }

        /// <summary>
        /// find the condition thank to the rule one.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private Condition FindCondition(Rule value)
        {
            Condition foundCondition = null;
            if (Conditions != null)
            {
                foreach (Condition condition in Conditions)
                {
                    if (string.Compare(condition.Rule, value.Name, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        foundCondition = condition;
                        break;
                    }
                }
            }
            return foundCondition;
        }

        /// <summary>
        /// 确认参数的顺序匹配。
        /// </summary>
        /// <param name="instructionSlc"></param>
        /// <param name="mlOrder"></param>
        /// <returns></returns>
        private string GetMicroLogixVariableTokenValueByMlOrder(Instruction instructionSlc, int mlOrder)
        {
            string outVariableTokenValue = null;
            if (mlOrder < instructionSlc.ArgList.Count)
            {
                MicroLogixTokenData microLogixParameter = instructionSlc.ArgList[mlOrder];
                if (microLogixParameter != null && microLogixParameter.TokType == MicroLogixTokenType.Variable && !string.IsNullOrEmpty(microLogixParameter.TokValue))
                {
                    outVariableTokenValue = microLogixParameter.TokValue;
                }
            }
            return outVariableTokenValue;
        }

        /// <summary>
        /// find the rule thank to the condition.
        /// </summary>
        /// <param name="condition">condition.</param>
        /// <returns>the rule</returns>
        private Rule FindRuleByCondition(Condition condition)
        {
            Rule foundRule = null;
            foreach (Rule rule in Rule)
            {
                if (string.Compare(rule.Name, condition.Rule, StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    foundRule = new Rule(condition.Name, rule);
                    break;
                }
            }
            return foundRule;
        }
    }
}
