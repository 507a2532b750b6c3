/*
 * A base view model that combines data-annotation validation with a busy counter and page-state
 * tracking. Each property change goes through OnPropertyChanged, which replaces null strings with
 * empty ones, raises ValidatablePropertyChanged for annotated properties, validates them and moves
 * PageState from New or Existing to an updated state. ValidateAll walks this object and its nested
 * ObservableValidatorBase properties and collections, collecting every result into Errors.
 * StartOperation and OperationCompleted must be called in pairs, because IsBusy is derived from
 * the count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using CommunityToolkit.Mvvm.ComponentModel;

using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Login.Common;

using JaldaTra.Presentation;

namespace dalbeNia.wpf.Common;

public abstract partial class ObservableValidatorBase : ObservableValidator, IIsBusy
{
  /// <summary>
  /// Counts operations that are still running, so they can nest: two StartOperation calls and then
  /// one OperationCompleted leave the count at 1, and IsBusy stays true.
  /// </summary>
  [ObservableProperty]
  private int _isBusyCount;

  [ObservableProperty]
  private string _isBusyText = string.Empty;

  [ObservableProperty]
  private bool _isBusy;

  [ObservableProperty]
  private IxneZoControlPageState _pageState = IxneZoControlPageState.New;

  /// <summary>
  /// Once it is set to true this flag is never reset, so a later ValidateAll(false) still leaves
  /// the toolkit's stored errors visible.
  /// </summary>
  private bool _highlightErrors;

  public event PropertyChangedEventHandler ValidatablePropertyChanged;

  public event EventHandler<IsBusyChangedEventArgs> IsBusyChanged;

  public event EventHandler IsBusyTextChanged;

  public List<ValidationResult> Errors
  {
    get => _errors;
    set => _errors = value;
  }

  public virtual bool ValidateAll(bool highlightErrors = false, bool preserveExistingErrors = false)
  {
    if (highlightErrors)
    {
      _highlightErrors = true;
    }
    // A fresh list for each run keeps results from earlier runs out, and the recursion appends the
    // results of all nested objects into this same list.
    Errors = [];
    ValidateRecursively(_highlightErrors, Errors, preserveExistingErrors);
    return !Errors.Any();
  }
  private List<ValidationResult> _errors = [];
  public void ClearErrors(string propertyName = null)
  {
    // The whole local list is cleared whatever propertyName is, while the base call is limited to
    // that property when one is given.
    Errors.Clear();
    base.ClearErrors(propertyName);
  }

  public bool HasErrors => Errors.Any();

  public bool OperationCompleted()
  {
    IsBusyCount--;
    return true;
  }

  public bool StartOperation()
  {
    IsBusyCount++;
    return true;
  }

  protected override void OnPropertyChanged(PropertyChangedEventArgs e)
  {
    base.OnPropertyChanged(e);
    // If the event name does not match a public property of the runtime type, nothing runs after
    // the base notification.
    var property = GetType().GetProperty(e.PropertyName);
    if (property == null)
    {
      return;
    }
    var value = property.GetValue(this);
    if (property.PropertyType == typeof(string) && value == null && Nullable.GetUnderlyingType(property.PropertyType) is null)
    {
      // If the setter raises a change notification, the re-entered call sees the non-null value
      // and validates it.
      property.SetValue(this, string.Empty);
      return;
    }
    if (!property.GetCustomAttributes(typeof(ValidationAttribute), true).Any())
    {
      return;
    }
    ValidatablePropertyChanged?.Invoke(this, e);
    // Login view models still get ValidatablePropertyChanged, but they are not validated here and
    // their page state is not changed.
    if (this is LoginObservableValidatorBase)
    {
      return;
    }
    ValidateProperty(value, e.PropertyName);
    // Only New and Existing change state, and a default (zero) state is left alone; states that
    // are already updated stay as they are.
    if (PageState == default)
    {
      return;
    }
    var currentPageState = PageState;
    if (currentPageState == IxneZoControlPageState.New)
    {
      var newPageState = IxneZoControlPageState.NewAndUpdated;
      PageState = newPageState;
      return;
    }
    if (currentPageState == IxneZoControlPageState.Existing)
    {
      var newPageState = IxneZoControlPageState.Updated;
      PageState = newPageState;
      return;
    }
  }

  private void ValidateRecursively(bool highlightErrors, List<ValidationResult> errors, bool preserveExistingErrors = false)
  {
    // This path checks each annotated property with Validator directly, so the toolkit's stored
    // errors are neither replaced nor cleared.
    if (preserveExistingErrors)
    {
      var otherProperties = GetType().GetProperties()
        .Where(p => p.GetCustomAttributes(typeof(SkipValidationAttribute), true).Length == 0)
        .Where(p => p.GetCustomAttributes(typeof(ValidationAttribute), true).Length != 0);

      foreach (var p in otherProperties)
      {
        var value = p.GetValue(this);
        var vc = new ValidationContext(this)
        {
          MemberName = p.Name,
        };
        var result = new List<ValidationResult>();
        Validator.TryValidateProperty(value, vc, result);
        errors.AddRange(result);
      }
    }
    else
    {
      ValidateAllProperties();
      errors.AddRange(GetErrors());
      // When highlighting is off, the stored errors are cleared so the UI shows none, while the
      // results are still returned through errors.
      if (!highlightErrors)
      {
        base.ClearErrors();
      }
    }
    //omit properties decorated with SkipValidationAttribute
    var properties = GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(SkipValidationAttribute), true).Length == 0);

    var embeddedObservableValidatorProperties = from p in properties
                                                where p.PropertyType.IsSubclassOf(typeof(ObservableValidatorBase))
                                                select p.GetValue(this);

    // This matches generic enumerable properties such as a List of a subclass; OfType below skips
    // items that are null or of another type.
    var unknownTypeEmbeddedObservableValidatorProperties = from p in properties
                                                           where
                                                             p.PropertyType.IsGenericType &&
                                                             typeof(System.Collections.IEnumerable).IsAssignableFrom(p.PropertyType) &&
                                                             typeof(ObservableValidatorBase).IsAssignableFrom(p.PropertyType.GetGenericArguments()[0])
                                                           select p.GetValue(this);

    foreach (var property in embeddedObservableValidatorProperties)
    {
      // The pattern match skips nested properties whose value is null.
      if (property is ObservableValidatorBase observableValidatorBase)
      {
        observableValidatorBase.ValidateRecursively(highlightErrors, errors, preserveExistingErrors);
      }
    }
    foreach (var collection in unknownTypeEmbeddedObservableValidatorProperties.OfType<System.Collections.IEnumerable>()
      .SelectMany(collection => collection.OfType<ObservableValidatorBase>()))
    {
      collection.ValidateRecursively(highlightErrors, errors, preserveExistingErrors);
    }
  }

  /// <summary>Executes the logic for when <see cref="IsBusyCount"/> is changed.</summary>
  partial void OnIsBusyCountChanged(int value)
  {
    // For example, a count of 0 gives false and a count of 2 gives true.
    IsBusy = value > 0;
  }

  partial void OnIsBusyTextChanged(string value)
  {
    IsBusyTextChanged?.Invoke(this, System.EventArgs.Empty);
  }

  /// <summary>Executes the logic for when <see cref="IsBusy"/> is changed.</summary>
  partial void OnIsBusyChanged(bool value)
  {
    // Raised only when IsBusy actually flips, not on every change to the count.
    IsBusyChanged?.Invoke(this, new IsBusyChangedEventArgs(value));
  }
}
