/*
 * Keeps track of which premise template a wizard page has selected and keeps the page subtitle in
 * step with that choice. The choice is exposed to binding as an int. Setting it casts the int to
 * PremiseTemplate, raises a change notification, then calls SetDoneText to pick the matching
 * subtitle string. The constructor starts with the ResidentalSimple subtitle.
 */
using dalbeNia.wpf.Controls.Wizard;

namespace dalbeNia.wpf.IxneZo.Premises;

public class PremiseTypeTemplatePageViewModel : IxneZoWizardPageBase
{
    public enum PremiseTemplate
    {
        None = 0,
        ResidentalSimple = 1,
        ResidentalComplex = 2,
        UtilitySimple = 3,
        UtilityComplex = 4,
        CommonSimple = 5,
        CommonComplex = 6
    };
    
    /// <summary>
    /// The default matches the subtitle the constructor sets, so the first shown text agrees with
    /// the selection before any value is set.
    /// </summary>
    PremiseTemplate _selectedTemplate = PremiseTemplate.ResidentalSimple;
    public PremiseTypeTemplatePageViewModel()
    {
        PageTitle = PremiseStrings.PremiseTemplateTypePage_Description;
        PageSubTitle = PremiseStrings.PremiseTemplateTypePage_ResidentalSimple;
    }
    public int SelectedTemplate
    {
        get => (int)_selectedTemplate;
        set
        {
            // The cast accepts any int, including values outside 0 to 6, so the setter stores
            // whatever the binding sends.
            _selectedTemplate = (PremiseTemplate)value;
            OnPropertyChanged();
            SetDoneText();
        }
    }

    public void SetDoneText()
    {
        // None (0) and any value without a case leave PageSubTitle as it was; for example, setting
        // 4 selects UtilityComplex and shows its text.
        switch (_selectedTemplate)
        {
            case PremiseTemplate.ResidentalSimple:
                PageSubTitle = PremiseStrings.PremiseTemplateTypePage_ResidentalSimple;
                break;
            case PremiseTemplate.ResidentalComplex:
                PageSubTitle = PremiseStrings.PremiseTemplateTypePage_ResidentalComplex;
                break;
            case PremiseTemplate.UtilitySimple:
                PageSubTitle = PremiseStrings.PremiseTemplateTypePage_UtilitySimple;
                break;
            case PremiseTemplate.UtilityComplex:
                PageSubTitle = PremiseStrings.PremiseTemplateTypePage_UtilityComplex;
                break;
            case PremiseTemplate.CommonSimple:
                PageSubTitle = PremiseStrings.PremiseTemplateTypePage_CommonSimple;
                break;
            case PremiseTemplate.CommonComplex:
                PageSubTitle = PremiseStrings.PremiseTemplateTypePage_CommonComplex;
                break;
        }
    }
}
