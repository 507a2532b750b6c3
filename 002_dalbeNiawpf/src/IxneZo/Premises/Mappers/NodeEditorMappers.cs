/*
 * Converts premise data to node editor view models and back. Premise snapshots, or a paginated
 * result that holds separate premise, type and link lists, become NodeViewModel, NodeLink and
 * NodeTypeViewModel values. Edited nodes are turned back into new PremiseSnapshot instances, and
 * MapPremiseNodeProperties then copies the editable fields onto an existing snapshot. Type icons
 * pass through IconMappers in both directions, from the domain icon to a full SVG path and back.
 */
using JaldaTra.Application.Premises;
using JaldaTra.Domain.Common;
using JaldaTra.Domain.Premises;
using JaldaTra.Domain.Premises.Common;
using JaldaTra.Domain.Premises.Get;
using JaldaTra.Presentation;
using JaldaTra.Presentation.NodeEditor;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using dalbeNia.wpf.IxneZo.Common.Mappers;

namespace dalbeNia.wpf.IxneZo.Premises.Mappers
{
    public static class NodeEditorMappers
    {
        public static List<JaldaTra.Presentation.NodeEditor.NodeTypeViewModel> ToNodeTypeViewModelList(this List<PremiseSnapshot> premises)
        {
            // Collects distinct types in first-seen order, matched by Id only, so two types with
            // the same Id but different names keep the first one's name.
            List<PremiseType> types = new();

            // Where is lazy, so each premise is checked against the types added so far in this
            // same loop. For premises typed A, B, A the result is A, B.
            foreach (PremiseSnapshot premise in premises.Where(premise =>
                !types.Exists(x => x.Id == premise.Type.Id)))
            {
                types.Add(premise.Type);
            }

            return ToNodeTypeViewModelList(types);
        }

        /// <summary>
        /// Maps types in list order and does not remove duplicates. The snapshot overload above
        /// removes them first.
        /// </summary>
        public static List<JaldaTra.Presentation.NodeEditor.NodeTypeViewModel> ToNodeTypeViewModelList(this List<PremiseType> types)
        {
            return types.Select(
                x => x.ToNodeTypeViewModel()).ToList();
        }

        /// <summary>
        /// One editor link per premise link (node under parent). Every premise of a page carries the
        /// page's links, so a link shared by several premises is taken once, by its Identifier.
        /// </summary>
        public static List<NodeLink> ToNodeLinkList(this IEnumerable<PremiseSnapshot> premises)
        {
            return premises.SelectMany(x => x.Links)
                .DistinctBy(x => x.Identifier)
                .Select(x => new NodeLink(x.NodeId, x.ParentId))
                .ToList();
        }

        public static List<NodeViewModel> ToNodeViewModelList(this IEnumerable<PremiseSnapshot> premises)
        {
            return premises.Select(ToNodeViewModel).ToList();
        }

        public static List<NodeViewModel> ToNodeViewModelList(this PaginatedResponse<GetPremisesResult> results)
        {
            // Each premise is paired with the type whose Id equals its TypeId and with the links
            // whose SourceId equals its Id, so a link appears only under its source premise. For
            // premise 7 with links 7→3 and 5→7, only 7→3 is passed.
            return results.Data.Premises.Select(
                    x =>
                        x.ToNodeViewModel(results.Data.PremiseTypes.Find(
                                y => y.Id == x.TypeId)!,
                            results.Data.PremiseLinks.Where(
                                y => y.SourceId == x.Id).ToList()))
                .ToList();
        }

        public static NodeViewModel ToNodeViewModel(this PremiseSnapshot premise)
        {
            // Links come from the snapshot itself. NodeId is the first NodeLink argument and
            // ParentId the second, the order ToPremise reads back as SourceId and TargetId.
            return new NodeViewModel
            {
                Id = premise.Id,
                Title = premise.Name,
                TimeZoneId = premise.TimeZoneId,
                Links = premise.Links.Select(
                    x => new NodeLink(x.NodeId, x.ParentId)).ToList(),
                Location = new Point(premise.Location.X,
                    premise.Location.Y),
                IsEditable = premise.IsPrivate,
                CurrentType = new JaldaTra.Presentation.NodeEditor.NodeTypeViewModel(premise.Type.Id,
                    premise.Type.Name,
                    IconMappers.PremiseIconToFullSvgPath(premise.Type.Icon)),
                Description = premise.IsActive ? PremiseStrings.Private : string.Empty
            };
        }

        private static NodeTypeViewModel ToNodeTypeViewModel(this PremiseType premiseType)
        {
            return new(
                premiseType.Id,
                premiseType.Name,
                IconMappers.PremiseIconToFullSvgPath(premiseType.Icon));
        }

        private static NodeTypeViewModel ToNodeTypeViewModel(this JaldaTra.Domain.Premises.Get.PremiseTypeDto premiseType)
        {
            return new(
                premiseType.Id,
                premiseType.Name,
                IconMappers.PremiseIconToFullSvgPath(premiseType.Icon));
        }

        /// <summary>
        /// Location falls back to (100, 100) when the tags, the manager or the node location is
        /// missing, so every node without a stored position starts at the same point. Editability
        /// is decided by PremiseRights from the premise's allowed rights.
        /// </summary>
        private static NodeViewModel ToNodeViewModel(this JaldaTra.Domain.Premises.Get.PremiseDto premise, JaldaTra.Domain.Premises.Get.PremiseTypeDto premiseType, List<JaldaTra.Domain.Premises.Get.PremiseLinkDto> links)
        {
            return new NodeViewModel
            {
                Id = premise.Id,
                Title = premise.Name,
                TimeZoneId = premise.TimeZoneId,
                Links = links.Select(
                    x => new NodeLink(x.SourceId, x.TargetId)).ToList(),
                Location = premise.Tags?.Manager?.NodeLocation != null ? new Point(premise.Tags.Manager.NodeLocation.X, premise.Tags.Manager.NodeLocation.Y) : new Point(100, 100),
                CurrentType = premiseType.ToNodeTypeViewModel(),
                IsEditable = JaldaTra.Domain.Premises.PremiseRights.IsEditingAllowed(premise.Allowed.ToArray()),
                Description = premise.IsPrivate ? PremiseStrings.Private : null,
            };
        }

        /// <summary>
        /// Builds a fresh snapshot from a node. Fields not assigned here keep the snapshot's
        /// defaults.
        /// </summary>
        private static PremiseSnapshot ToPremise(this JaldaTra.Presentation.NodeEditor.NodeViewModel node)
        {
            PremiseSnapshot premise = new();

            premise.Id = node.Id;
            premise.Name = node.Title;
            premise.TimeZoneId = node.TimeZoneId;
            premise.Links = node.Links.Select(
                x =>
                {
                    PremiseLink link = new();

                    link.NodeId = x.SourceId;
                    link.ParentId = x.TargetId;

                    return link;
                }
            ).ToList();

            // Casting to int truncates toward zero, so an editor position of (12.7, -3.5) is
            // stored as (12, -3).
            premise.Location = new NodeLocation
            {
                X = (int)node.Location.X,
                Y = (int)node.Location.Y
            };

            premise.IsPrivate = node.IsEditable;

            // The icon is recovered from the node's SVG path by IconMappers, the reverse of the
            // mapping used when the node was built.
            premise.Type = new PremiseType
            {
                Id = node.CurrentType.Id,
                Name = node.CurrentType.Title,
                Icon = IconMappers.FullSvgPathToPremiseIcon(node.CurrentType.IconSvgPath)
            };

            return premise;
        }

        /// <summary>
        /// Copies what the node editor changes on a premise (name, location and type) from the
        /// premise built from its node, keeping the existing instance.
        /// </summary>
        public static void MapPremiseNodeProperties(this PremiseSnapshot premise, PremiseSnapshot nodePremise)
        {
            premise.Name = nodePremise.Name;
            premise.Location = nodePremise.Location;
            premise.Type = nodePremise.Type;
        }

        /// <summary>
        /// Each call builds new PremiseSnapshot instances from the nodes.
        /// </summary>
        public static ObservableCollection<PremiseSnapshot> ToPremiseCollection(this IEnumerable<NodeViewModel> nodes)
        {
            // The new snapshots have no tie to earlier instances. MapPremiseNodeProperties carries
            // the edited fields onto existing ones.
            return nodes.Select(x => x.ToPremise()).ToObservableCollection();
        }

        /// <summary>
        /// Same conversion as ToPremiseCollection, returned as a List.
        /// </summary>
        public static List<PremiseSnapshot> ToPremises(this IEnumerable<NodeViewModel> nodes)
        {
            return nodes.Select(
                x => x.ToPremise()).ToList();
        }
    }
}
