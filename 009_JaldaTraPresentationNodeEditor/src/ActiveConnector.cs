/*
 * Plain mutable holder for a Nodify LineConnection, a node view model and a relation view model,
 * each nullable.
 */
using Nodify;

namespace JaldaTra.Presentation.NodeEditor
{
    internal sealed class ActiveConnector
    {
        public LineConnection? CurrentLine { get; set; }

        public NodeViewModel? OriginalTarget { get; set; }

        public NodeRelationViewModel? Transition { get; set; }
    }
}
