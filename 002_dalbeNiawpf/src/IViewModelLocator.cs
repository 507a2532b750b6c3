/*
 * Contract that resolves a type constrained to IIsBusy, passing any number of extra parameters.
 */
using JaldaTra.Presentation;
using System.Windows;

namespace dalbeNia.wpf;

public interface IViewModelLocator
{
    #region Methods

    T Resolve<T>(params object[] parameters) where T : IIsBusy;

    #endregion
}
