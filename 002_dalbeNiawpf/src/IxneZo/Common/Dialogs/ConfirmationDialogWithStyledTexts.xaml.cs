/*
 * Holds the texts and note visibility of a confirmation dialog as WPF dependency properties, so
 * bindings and styles can target them. The parameterless constructor builds the component. The
 * parameterized constructor chains to it first and then assigns all six values through the CLR
 * wrapper properties, which read and write the registered properties with GetValue and SetValue.
 */
using System.Windows;
using System.Windows.Controls;

namespace dalbeNia.wpf.IxneZo.Common.Dialogs;

public partial class ConfirmationDialogWithStyledTexts
{
    /// <summary>
    /// Each registration uses empty metadata, so it has no change callback and its default is the
    /// type's default: null for the string properties here.
    /// </summary>
    public static readonly DependencyProperty CancelButtonTextProperty = DependencyProperty.Register(
        nameof(CancelButtonText),
        typeof(string),
        typeof(ConfirmationDialogWithStyledTexts),
        new FrameworkPropertyMetadata()
    );
    
    public static readonly DependencyProperty ConfirmButtonTextProperty = DependencyProperty.Register(
        nameof(ConfirmButtonText),
        typeof(string),
        typeof(ConfirmationDialogWithStyledTexts),
        new FrameworkPropertyMetadata()
    );
    
    public static readonly DependencyProperty DetailsProperty = DependencyProperty.Register(
        nameof(Details),
        typeof(string),
        typeof(ConfirmationDialogWithStyledTexts),
        new FrameworkPropertyMetadata()
    );
    
    public static readonly DependencyProperty QuestionProperty = DependencyProperty.Register(
        nameof(Question),
        typeof(string),
        typeof(ConfirmationDialogWithStyledTexts),
        new FrameworkPropertyMetadata()
    );
    
    public static readonly DependencyProperty NoteProperty = DependencyProperty.Register(
        nameof(Note),
        typeof(string),
        typeof(ConfirmationDialogWithStyledTexts),
        new FrameworkPropertyMetadata()
    );
    
    /// <summary>
    /// The default for a bool dependency property with empty metadata is false, so the note stays
    /// hidden unless IsNoteVisible is set.
    /// </summary>
    public static readonly DependencyProperty IsNoteVisibleProperty = DependencyProperty.Register(
        nameof(IsNoteVisible),
        typeof(bool),
        typeof(ConfirmationDialogWithStyledTexts),
        new FrameworkPropertyMetadata()
    );

    public ConfirmationDialogWithStyledTexts()
    {
        InitializeComponent();
    }

    public ConfirmationDialogWithStyledTexts(
        string question,
        string details,
        string note,
        bool isNoteVisible,
        string confirmButtonText,
        string cancelButtonText
    ) : this()
    {
        // The chained this() call has already run InitializeComponent, so these values are stored
        // on a fully loaded component.
        Question = question;
        Details = details;
        Note = note;
        IsNoteVisible = isNoteVisible;
        ConfirmButtonText = confirmButtonText;
        CancelButtonText = cancelButtonText;
    }

    public string CancelButtonText
    {
        // The stored object is turned into a string with ToString. Writes go through SetValue so
        // the dependency property system, and any binding on it, sees the change.
        get => GetValue(CancelButtonTextProperty).ToString();
        set => SetValue(CancelButtonTextProperty, value);
    }
    
    public string ConfirmButtonText
    {
        get => GetValue(ConfirmButtonTextProperty).ToString();
        set => SetValue(ConfirmButtonTextProperty, value);
    }

    public string Details
    {
        get => GetValue(DetailsProperty).ToString();
        set => SetValue(DetailsProperty, value);
    }

    public string Question
    {
        get => GetValue(QuestionProperty).ToString();
        set => SetValue(QuestionProperty, value);
    }

    public string Note
    {
        get => GetValue(NoteProperty).ToString();
        set => SetValue(NoteProperty, value);
    }

    public bool IsNoteVisible
    {
        // The stored value is unboxed straight to bool.
        get => (bool)GetValue(IsNoteVisibleProperty);
        set => SetValue(IsNoteVisibleProperty, value);
    }
}
