/*
 * Shows resolver settings and lets the user edit two bit fields of cached parameter 268 through
 * plain combo boxes: resolution in bits 2–3 and FIR filter in bits 10–12. OnPageShow unpacks those
 * fields from the cached value, and OnPageUnshow packs them back through ApplyChanges unless the
 * wizard was cancelled.
 */
using System;
using System.Windows.Forms;
using PF700S_StartupWizard.My;
using RADrvWizardControls;
namespace PF700S_StartupWizard;

public partial class PF700S2_ResolverConfigPage : WizardPage
{
    private bool closeClicked;

    private void advancedButton_Click(object sender, EventArgs e)
    {
        if (advancedGroupBox.Visible)
        {
            advancedGroupBox.Visible = false;
            advancedButton.Text = My.Resources.PF700S2_ResolverConfigPage2.Advanced;
        }
        else
        {
            advancedGroupBox.Visible = true;
            advancedButton.Text = My.Resources.PF700S2_ResolverConfigPage2.Standard;
        }
    }

    public override WriteResult ApplyChanges()
    {
        int intValue;

        if (WizardPageShown == false)
        {
            return new WriteResult();
        }

        intValue = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 268).pi.nValue;

        // The resolution list has four items, so indexes 0–3 fit the two bits cleared here.
        intValue &= ~0xC;
        intValue |= (resolverResolutionComboBox.SelectedIndex << 2);

        intValue &= ~0x1c00;
        intValue |= (resolverFIRFilterComboBox.SelectedIndex << 10);

        var withBlock = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 268);

        withBlock.SetInternalValue(intValue);

        return base.ApplyChanges();
    }

    public override void OnPageShow()
    {
        int intParamValue;
        Cursor.Current = Cursors.WaitCursor;

        RefreshPageParameters();
        intParamValue = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 268).pi.nValue;

        // For example, a cached value of 0x0408 gives resolution index (0x0408 & 0xC) >> 2 = 2 and
        // filter index (0x0408 & 0x1C00) >> 10 = 1.
        resolverResolutionComboBox.SelectedIndex = (intParamValue & 0xC) >> 2;
        resolverFIRFilterComboBox.SelectedIndex = (intParamValue & 0x1c00) >> 10;//bits 10-12
        Cursor.Current = Cursors.Default;
    }

    public override void OnWizardCancel()
    {
        // Recorded so that OnPageUnshow skips writing this page's values after a cancel.
        closeClicked = true;
        base.OnWizardCancel();
    }

    protected override void OnLoad(EventArgs e)
    {
        if (DesignMode)
        {
            base.OnLoad(e);
            return;
        }

        int foo = ((RADrvAPIForm)Wizard).GetCachedParameter(0, 268).pi.nValue;
        base.OnLoad(e);
    }

    public override void OnPageUnshow()
    {
        if (!closeClicked)
        {
            ApplyChanges();
        }
        Dirty = false;
    }
}
