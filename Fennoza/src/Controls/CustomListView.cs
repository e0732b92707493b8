using System.Windows.Input;
using Xamarin.Forms;

namespace Fennoza.Controls
{

    public class CustomListView : ListView
    {
        public CustomListView()
        {
            // Subscribed once for the lifetime of the list.
            ItemTapped += OnItemTapped;
        }

        //We store the Bindable Property "ItemClickCommand".
        public static BindableProperty ItemClickCommandProperty = BindableProperty.Create(
            nameof(ItemClickCommand),
            typeof(ICommand),
            typeof(CustomListView),
            default(ICommand),
            defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Bound TwoWay by default; when no command is set, a tap runs nothing.
        /// </summary>
        public ICommand ItemClickCommand
        {
            get { return (ICommand)GetValue(ItemClickCommandProperty); }
            set { SetValue(ItemClickCommandProperty, value); }
        }

        //We added simple event to ListView and if item is selected we execute the assigned command and we pass the selected item as parameter to this command. And the end we set selectedItem of the ListView to null so that the last tapped is tapped again.
        void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Taps without an item are ignored and leave the selection as is.
            if (e.Item != null)
            {
                // The selection is cleared even when no command is bound.
                ItemClickCommand?.Execute(e.Item);
                SelectedItem = null;
            }
        }
    }
}
