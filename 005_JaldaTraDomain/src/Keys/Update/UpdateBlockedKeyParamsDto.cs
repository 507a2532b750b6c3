/*
 * Request parameters with a single flag that sets whether a key is blocked.
 */
namespace JaldaTra.Domain.Keys.Update
{
    public class UpdateBlockedKeyParamsDto
    {
        #region Properties

        private bool _blocked;
        public bool Blocked { get => _blocked; set => _blocked = value; }

        #endregion Properties
    }
}
