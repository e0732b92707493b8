// Stand-in for the phone: launches MainActivity through the Android stand-in, prints the shown page
// as text, numbering what can be touched, and takes typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Fennoza.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Fennoza.Phone
{
    public class Phone
    {
        readonly TextWriter output;
        readonly List<Action<string>> touchable = new List<Action<string>>();

        public Phone(TextWriter output)
        {
            this.output = output;
            Platform.Log = output;
            Activity.Launch<MainActivity>();
            Print();
        }

        public static void Main()
        {
            var phone = new Phone(Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                phone.Do(line);
        }

        // tap N, type N TEXT, refresh, menu, back.
        public void Do(string line)
        {
            output.WriteLine("> " + line);
            var words = line.Trim().Split(new[] { ' ' }, 3);
            var master = Application.Current.MainPage as MasterDetailPage;
            switch (words[0])
            {
                case "tap":
                case "type":
                    if (words.Length > 1 && int.TryParse(words[1], out var n) && n >= 1 && n <= touchable.Count)
                        touchable[n - 1](words[0] == "tap" ? null : words.Length > 2 ? words[2] : "");
                    else
                        output.WriteLine("nothing there");
                    break;
                case "refresh":
                    // Unlike a phone, where a pull refreshes only the list under the finger, this
                    // sets every pull-to-refresh list in the page tree refreshing, whether shown
                    // or not.
                    foreach (var list in Views(Platform.ShownPage).OfType<ListView>().Where(l => l.IsPullToRefreshEnabled))
                        ((IListViewController)list).SendRefreshing();
                    break;
                case "menu":
                    if (master != null)
                        master.IsPresented = true;
                    break;
                case "back":
                    if (master != null && master.IsPresented)
                        master.IsPresented = false;
                    else if (Platform.ShownPage.Navigation.NavigationStack.Count > 1)
                        Platform.ShownPage.Navigation.PopAsync();
                    break;
                default:
                    output.WriteLine("commands: tap N, type N TEXT, refresh, menu, back, quit");
                    break;
            }
            Platform.RunUntilIdle();
            Print();
        }

        void Print()
        {
            touchable.Clear();
            output.WriteLine("== " + Platform.ShownPage.Title + " ==");
            Print(Platform.ShownPage, "");
        }

        void Print(Element element, string indent)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Label label:
                    if (!string.IsNullOrEmpty(label.Text))
                        output.WriteLine(indent + label.Text);
                    return;
                case Entry entry:
                    var text = string.IsNullOrEmpty(entry.Text) ? "(" + entry.Placeholder + ")"
                        : entry.IsPassword ? new string('*', entry.Text.Length) : entry.Text;
                    Touch(indent, "<entry> " + text, entry.IsEnabled, typed => entry.Text = typed ?? entry.Text);
                    return;
                case Button button:
                    Touch(indent, "<button> " + button.Text, button.IsEnabled, _ => ((IButtonController)button).SendClicked());
                    return;
                case ListView list:
                    var rows = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                    for (int i = 0; i < rows.Count; i++)
                    {
                        var cell = rows[i];
                        var index = i;
                        var view = (cell as ViewCell)?.View;
                        var color = view == null || view.BackgroundColor.IsDefault ? "" : " " + view.BackgroundColor.ToHex();
                        Touch(indent, "<row>" + color, true, _ => list.NotifyRowTapped(index, cell));
                        Print(view ?? (Element)cell, indent + "  ");
                    }
                    var footer = ((IListViewController)list).FooterElement;
                    if (footer is View)
                    {
                        output.WriteLine(indent + "<footer>");
                        Print(footer, indent + "  ");
                    }
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Print(child, indent);
        }

        void Touch(string indent, string text, bool enabled, Action<string> action)
        {
            if (!enabled)
            {
                output.WriteLine(indent + "[-] " + text);
                return;
            }
            touchable.Add(action);
            output.WriteLine(indent + "[" + touchable.Count + "] " + text);
        }

        static IEnumerable<Element> Views(Element element)
        {
            return new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Views));
        }
    }
}
