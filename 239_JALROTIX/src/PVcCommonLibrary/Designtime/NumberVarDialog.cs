/*
 * Edits a number variable token made of a digit count, an optional tag, a fill word and a
 * decimal-place count. The constructor parses the caller's token with a regular expression into
 * the member fields, adds a missing tag to the tag list, binds that list to the combo box and
 * pushes the fields to the controls through UpdateData(true). The Validating handlers check each
 * text box against the other value stored in the members. The OK handler validates, pulls the
 * controls back with UpdateData(false) and closes, and Variable then rebuilds the token from the
 * members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JALROTIX.CommonLibrary;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime
{
    public partial class NumberVarDialog : Form
    {
        private uint m_NumOfDecPlaces;
        private string m_Tag = string.Empty;
        /// <summary>
        /// Defaults kept when defaultVar is null or fails to parse: one digit, empty tag, no fill,
        /// zero decimal places. The validators and Variable read these fields.
        /// </summary>
        private uint m_NumOfDigits = 1;
        private EnumFillType m_FillType = EnumFillType.NOFILL;

        public NumberVarDialog(string defaultVar, List<string> tagList)
        {
            this.InitializeComponent();

            uint numOfDigits = 0;
            string tag = string.Empty;

            EnumFillType fillType = EnumFillType.NOFILL;
            uint numOfDecPlaces = 0;
            if (defaultVar != null)
            {
                // go parse the string
                //
                // var format: /* N: length # ( tag ) #  (SPACEFILL | ZEROFILL | NOFILL)  DP: decimalpoints */ 
                // for variables that don't have tags:
                // var format: /* N: length   (SPACEFILL | ZEROFILL | NOFILL)  DP: decimalpoints */ 

                string srchStr =
                    @"\A(?:^/\*\s*N\s*:\s*(?'length'\d+)\s+(?'open'#\()?(?'tagname'.*?)(?(open)\)#)\s*(?:\s+(?'fill'SPACEFILL|NOFILL|ZEROFILL))?\s+DP\s*:\s*(?'dec'\d+)\s*\*/$)\Z";

                var fillTypeStr = string.Empty;
                var match = Regex.Match(defaultVar, srchStr, RegexOptions.IgnoreCase);
                if (match.Success)
                {
                    // Gets the tag name.
                    tag = match.Groups["tagname"].Value;
                    numOfDigits = Convert.ToUInt32(match.Groups["length"].Value);

                    numOfDecPlaces = Convert.ToUInt32(match.Groups["dec"].Value);

                    // Gets the fill type.
                    fillTypeStr = match.Groups["fill"].Value.ToUpper();

                    // if this tag doesn't exist in the tag list above, add it            
                    bool addTag = false;
                    // addTag ends true when the parsed tag is already listed, so the insert below
                    // runs only for a missing tag.
                    if (tagList != null)
                    {
                        foreach (string s in tagList)
                        {
                            if (s == tag)
                            {
                                addTag = true;
                                break;
                            }
                        }
                    }
                    if (!addTag)
                    {
                        if (tagList == null)
                        {
                            tagList = new List<string>();
                        }
                        // Putting the tag first lets UpdateData select it. When the caller passed
                        // a list, this inserts into the caller's own list.
                        tagList.Insert(0, tag);
                    }

                    // fillTypeStr is upper-cased and GetFillTypeStr yields the enum member name,
                    // so "zerofill" matches ZEROFILL. An absent fill group gives an empty string
                    // and falls to NOFILL.
                    if (fillTypeStr == GetFillTypeStr(EnumFillType.ZEROFILL))
                    {
                        fillType = EnumFillType.ZEROFILL;
                    }
                    else if (fillTypeStr == GetFillTypeStr(EnumFillType.SPACEFILL))
                    {
                        fillType = EnumFillType.SPACEFILL;
                    }
                    else if (fillTypeStr == GetFillTypeStr(EnumFillType.NOFILL))
                    {
                        fillType = EnumFillType.NOFILL;
                    }
                    else
                    {
                        fillType = EnumFillType.NOFILL;
                    }

                    this.m_NumOfDigits = numOfDigits;
                    this.m_Tag = tag;
                    this.m_FillType = fillType;

                    this.m_NumOfDecPlaces = numOfDecPlaces;
                }
            }

            // fill combo box with tags
            this.TagComboBox.DataSource = tagList;

            // update UI
            this.UpdateData(true);
        }

        // toUI == true: transfer data from member data to UI
        // toUI == false: transfer data from UI to member data
        private void UpdateData(bool toUI)
        {
            // true is used once, after the combo box is bound. false is used only from the OK
            // handler after ValidateChildren has passed, so the TryParse calls there see text the
            // validators accepted.
            if (toUI)
            {
                // Set tag name combo box
                this.TagComboBox.SelectedItem = this.m_Tag;

                // Set number of digits
                this.NumOfDigitsTextBox.Text = m_NumOfDigits.ToString();
                this.NumOfDecPlaceTextBox.Text = this.m_NumOfDecPlaces.ToString();

                // Set fill type
                switch (this.m_FillType)
                {
                    case EnumFillType.ZEROFILL:
                        {
                            this.ZerosRdo.Checked = true;
                            break;
                        }
                    case EnumFillType.SPACEFILL:
                        {
                            this.SpacesRdo.Checked = true;
                            break;
                        }
                    case EnumFillType.NOFILL:
                        {
                            this.NoFillRdo.Checked = true;
                            break;
                        }
                }
            }
            else
            {
                // Get from controls

                // get tag name
                this.m_Tag = this.TagComboBox.SelectedItem as string ?? string.Empty;

                //Get number of digits
                uint.TryParse(this.NumOfDigitsTextBox.Text, out this.m_NumOfDigits);

                //Get decimal point
                uint.TryParse(this.NumOfDecPlaceTextBox.Text, out this.m_NumOfDecPlaces);

                // get fill type
                if (this.ZerosRdo.Checked)
                {
                    this.m_FillType = EnumFillType.ZEROFILL;
                }
                else if (this.SpacesRdo.Checked)
                {
                    this.m_FillType = EnumFillType.SPACEFILL;
                }
                else if (this.NoFillRdo.Checked)
                {
                    this.m_FillType = EnumFillType.NOFILL;
                }
            }
        }

        // Gets variable based on user selection.
        public string Variable
        {
            get
            {
                // var format: /*N:length tag (SPACEFILL | ZEROFILL | NOFILL) DP:decimalpoints*/
                // tags containing spaces are written as #(tag)#

                string var = "/*N:" + this.m_NumOfDigits.ToString() + " " + this.GetTagStr(this.m_Tag) + " " +
                    this.GetFillTypeStr(this.m_FillType) + " DP:" + this.m_NumOfDecPlaces.ToString() + "*/";
                return var;
            }
        }

        /// <summary>
        /// Only tags containing a space get the #( )# wrapper, matching the optional open group in
        /// the constructor's pattern, while "abc" stays "abc".
        /// </summary>
        private string GetTagStr(string tag)
        {
            if (tag.Contains(" "))
            {
                tag = "#(" + tag + ")#";
            }

            return tag;
        }

        /// <summary>
        /// Shared by the parser's comparison and the Variable getter, so the enum member name is
        /// the one spelling for fill words.
        /// </summary>
        private string GetFillTypeStr(EnumFillType fillType)
        {
            string value = string.Empty;

            value = fillType.ToString();

            return value;
        }

        /// <summary>
        /// ValidateChildren raises Validating on the text boxes and returns false if either
        /// cancels, leaving the dialog open with the error icon shown. The cancel button has
        /// CausesValidation off, so it closes without these checks.
        /// </summary>
        private void m_OKButton_Click(object sender, EventArgs e)
        {
            if (this.ValidateChildren())
            {
                this.UpdateData(false);

                DialogResult = DialogResult.OK;
                Close();
            }
            return;
        }

        /// <summary>
        /// Accepts 1 to 12 digits and, once decimal places are set, requires at least two more
        /// digits than places. Example with m_NumOfDecPlaces 2: 4 is accepted, while 3 is rejected
        /// with the two-greater message. The check uses the last accepted decimal count held in the
        /// member, not the other box's text.
        /// </summary>
        private void NumOfDigitsTextBox_Validating(object sender, CancelEventArgs e)
        {
            // Validate whether input value is in range 1 to 12;
            uint value;
            bool successedCvt = false;
            string errMsg = string.Format(PVcCommonLibraryStrRes.InvalidValue, NumOfDigitsTextBox.Text);

            // convert and check if in range 1 to 12
            if (uint.TryParse(this.NumOfDigitsTextBox.Text, out value) && value > 0 && value <= 12)
            {
                if (m_NumOfDecPlaces > 0)
                {
                    // Testing value > m_NumOfDecPlaces first keeps the unsigned subtraction from
                    // wrapping, since 1 - 2 would become a huge uint and pass the >= 2 test.
                    if (value > m_NumOfDecPlaces && value - m_NumOfDecPlaces >= 2)
                    {
                        this.m_NumOfDigits = value;
                        successedCvt = true;
                    }
                    else
                    {
                        errMsg = PVcCommonLibraryStrRes.NumberOfDigitsTwoGreaterThanDecimalPlaces;
                    }
                }
                else
                {
                    this.m_NumOfDigits = value;
                    successedCvt = true;
                }
            }

            // show or clear error
            if (!successedCvt)
            {
                // The Validated handler clears this error, and it runs only when this handler does
                // not cancel.
                ErrProvider.SetError(NumOfDigitsTextBox, errMsg);
            }

            // cancel out of this control if necessary
            e.Cancel = !successedCvt;
            return;
        }

        private void NumOfDigitsTextBox_Validated(object sender, EventArgs e)
        {
            ErrProvider.SetError(NumOfDigitsTextBox, "");
            return;
        }

        /// <summary>
        /// Zero places is always accepted, and a positive count must leave at least two digits
        /// before it. Example with m_NumOfDigits 8: 6 is accepted, while 7 is rejected. Non-numeric
        /// or negative text fails TryParse and shows the invalid-value message.
        /// </summary>
        private void NumOfDecPlaceTextBox_Validating(object sender, CancelEventArgs e)
        {
            // Validate whether input value leaves at least two digits before the decimal point;
            uint value;
            bool successedCvt = false;
            string errMsg = string.Format(PVcCommonLibraryStrRes.InvalidValue, NumOfDecPlaceTextBox.Text);

            // convert and check against the number of digits
            if (uint.TryParse(this.NumOfDecPlaceTextBox.Text, out value))
            {
                if (value > 0)
                {
                    // The > test guards the unsigned subtraction as in the digits check.
                    if (m_NumOfDigits > value && m_NumOfDigits - value >= 2)
                    {
                        this.m_NumOfDecPlaces = value;
                        successedCvt = true;
                    }
                    else
                    {
                        errMsg = PVcCommonLibraryStrRes.NumberOfDigitsTwoGreaterThanDecimalPlaces;
                    }
                }
                else
                {
                    this.m_NumOfDecPlaces = value;
                    successedCvt = true;
                }
            }

            // show or clear error
            if (!successedCvt)
            {
                ErrProvider.SetError(NumOfDecPlaceTextBox, errMsg);
            }

            // cancel out of this control if necessary
            e.Cancel = !successedCvt;
            return;
        }

        private void NumOfDecPlaceTextBox_Validated(object sender, EventArgs e)
        {
            // Runs only after Validating succeeded, so it clears any earlier error on this box.
            ErrProvider.SetError(NumOfDecPlaceTextBox, "");
            return;
        }
    }
}
