/*
 * Colors an Entry's text white while it holds one or more ASCII digits and red otherwise. Empty
 * text is red because the pattern needs at least one digit.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Fennoza.Behaviors
{
    public class NumberValidate : Behavior<Entry>
    {
        const string digitosRegEx = @"^[0-9]+$";

        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += TextChanged;
            base.OnAttachedTo(entry);
        }

        void TextChanged(object sender, TextChangedEventArgs e)
        {
            // "123" stays white and "12a" turns red; case-insensitive matching changes nothing for
            // digits.
            var validacion = Regex.IsMatch(e.NewTextValue, digitosRegEx, RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            ((Entry)sender).TextColor = validacion ? Color.White : Color.Red;
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= TextChanged;
            base.OnDetachingFrom(entry);
        }
    }
}
