/*
 * View model for the summary page of a premises wizard. It holds a count of new premises and a
 * list of checkable roles, builds a description sentence from that count, and returns the ids of
 * the roles the user ticked. The setters here raise no change notification.
 */
using dalbeNia.wpf.Controls.Wizard;
using dalbeNia.wpf.IxneZo.Common;
using JaldaTra.Application.Services;
using JaldaTra.Presentation;
using JaldaTra.Shared;
using System;
using System.Collections.Generic;
using System.Linq;

namespace dalbeNia.wpf.IxneZo.Premises.Manage
{
    public class PremiseSummaryPageViewModel : IxneZoSummaryPageViewModel
    {
        private bool _isRoleSelectorVisible;
        private List<CheckableRowViewModel> _roles = [];
        private int _newPremisesCount;

        public PremiseSummaryPageViewModel()
        {
            UserGuide = UserInterfaceConstants.PremisesWizardUserGuide;
        }

        public bool IsRoleSelectorVisible {  get => _isRoleSelectorVisible; set => _isRoleSelectorVisible = value; }
        public List<CheckableRowViewModel> Roles {  get => _roles; set => _roles = value; }
        public int NewPremisesCount   {  get => _newPremisesCount; set => _newPremisesCount = value; }

        /// <summary>
        /// Rebuilt on every read, so it always uses the current count: with NewPremisesCount 3 it
        /// joins the prefix and a space, "3", the lower-cased Premises string in spaces, then the
        /// suffix.
        /// </summary>
        public IReadOnlyList<StyledInlineItem> Description => TextBuilder.Create().AddPlainText(CommonStrings.ManagePremisesRoute_SelectAdminRoles + " ")
                                                                .AddPlainText($"{NewPremisesCount}")
                                                                .AddPlainText($" {SharedStrings.Premises.ToLower()} ")
                                                                .AddPlainText(CommonStrings.ManagePremisesRoute_SelectAdminRolesSuffix)
                                                                .ToReadOnlyList();

        public List<Guid> GetSelectedRoles()
        {
            // Keeps the order of Roles and returns an empty list when Roles is empty or nothing is
            // selected.
            return Roles.Where(x => x.IsSelected).Select(x => x.Id).ToList();
        }
    }
}
