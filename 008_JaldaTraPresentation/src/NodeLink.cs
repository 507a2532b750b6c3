/*
 * Holds a source and a target Guid, set by the constructor and changeable afterwards through
 * public properties.
 */
namespace JaldaTra.Presentation
{
    public class NodeLink
    {
        private System.Guid _sourceId;
        private System.Guid _targetId;
        /// <summary>
        /// Values are stored without checks, so equal source and target ids are accepted.
        /// </summary>
        public NodeLink(System.Guid sourceId, System.Guid targetId)
        {
            SourceId = sourceId;
            TargetId = targetId;
        }
        public System.Guid SourceId
        {
            get => _sourceId;
            set => _sourceId = value;
        }
        public System.Guid TargetId
        {
            get => _targetId;
            set => _targetId = value;
        }
    }
}
