/*
 * A group's integer id and name, as listed by GetGroupsAsync.
 */
namespace PelriRia.Rest.Internal.Accounts.Models.v1
{
    public class GroupModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
