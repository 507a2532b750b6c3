/*
 * Carries what the filter button needs: a premise query provider, handed to each new dialog view
 * model, and a command given the chosen premise ids after a confirmed dialog.
 */
using CommunityToolkit.Mvvm.Input;
using JaldaTra.Application.Premises;
using System;
using System.Collections.Generic;

namespace dalbeNia.wpf.IxneZo.Common.Controls;

public class FilterPremisesButtonViewModel
{
    private IPremiseQueries _premisesProvider;

    public IPremiseQueries PremisesProvider
    {
        get => _premisesProvider;
        set => _premisesProvider = value;
    }

    private RelayCommand<List<Guid>> _premisesSelectedCommand;

    public RelayCommand<List<Guid>> PremisesSelectedCommand
    {
        get => _premisesSelectedCommand;
        set => _premisesSelectedCommand = value;
    }
}
