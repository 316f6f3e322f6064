/*
 * Holds one menu entry: a numeric id, the text and icon resource id that MenuAdapter shows, and
 * the command tied to the entry.
 */
using System.Windows.Input;

namespace PelriRia.MobileApp.Android.Menu
{
    public class MenuItem
    {
        public MenuItem(int id, string displayName, int iconResourceId, ICommand command)
        {
            this.Id = id;
            this.DisplayName = displayName;
            this.IconResourceId = iconResourceId;
            this.Command = command;
        }

        public int Id { get; set; }

        public string DisplayName { get; set; }

        public int IconResourceId { get; set; }

        public ICommand Command { get; set; }
    }
}
