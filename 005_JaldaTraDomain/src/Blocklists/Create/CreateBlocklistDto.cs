/*
 * Input for creating a blocklist; the name is set at construction but stays settable afterwards.
 */
namespace JaldaTra.Domain.Blocklists.Create
{
    public class CreateBlocklistDto
    {
        public CreateBlocklistDto(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
