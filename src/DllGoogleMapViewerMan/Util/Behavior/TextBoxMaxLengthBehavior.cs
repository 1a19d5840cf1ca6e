/*
 * Caps the text in a TextBox or PasswordBox by its byte count under Encoding.Default rather than
 * by character count. While the text fits, each change event records it as the last accepted
 * value. When it overflows, a deferred callback unhooks the handler, puts the last accepted value
 * back, places the caret, and hooks the handler again. Both handlers share the single oldValue
 * field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Interactivity;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;

namespace DllGoogleMapViewerMan.Util.Behavior
{
    public class TextBoxMaxLengthBehavior : System.Windows.Interactivity.Behavior<FrameworkElement>
    {
        [Bindable(true)]
        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }

        /// <summary>
        /// Defaults to 0, so with no value set any non-empty text counts as too long.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty =
            DependencyProperty.Register("MaxLength", typeof(int), typeof(TextBoxMaxLengthBehavior), new PropertyMetadata(0));

        private string oldValue = string.Empty;

        protected override void OnAttached()
        {
            base.OnAttached();
            // Exact type comparison: a class derived from TextBox or PasswordBox, or any other
            // element, gets no handler.
            if (this.AssociatedObject.GetType() == typeof(TextBox))
            {
                (this.AssociatedObject as TextBox).TextChanged += TextChanged;
            }
            else if (this.AssociatedObject.GetType() == typeof(PasswordBox))
            {
                (this.AssociatedObject as PasswordBox).PasswordChanged += PasswordChanged;
            }
        }

        public void TextChanged(object sender, TextChangedEventArgs e)
        {
            var text = ((TextBox)sender).Text;

            // A character can take more than one byte under Encoding.Default, so a MaxLength of 10
            // may allow fewer than 10 characters.
            var byteArry = System.Text.Encoding.Default.GetBytes(text);

            if (byteArry.Length > this.MaxLength)
            {
                // The correction runs after the current event returns; unhooking first keeps the
                // Text assignment inside from re-entering this handler.
                this.Dispatcher.BeginInvoke((Action)delegate
                {
                    (this.AssociatedObject as TextBox).TextChanged -= TextChanged;
                    byteArry = System.Text.Encoding.Default.GetBytes(text);
                    // Trims from the end until the bytes fit, e.g. MaxLength 5 and "abcdef" trims
                    // to "abcde", and that length sets the caret.
                    while (byteArry.Length > this.MaxLength)
                    {
                        text = text.Remove(text.Length - 1, 1);
                        byteArry = System.Text.Encoding.Default.GetBytes(text);
                    }

                    ((TextBox)sender).Text = oldValue;
                    ((TextBox)this.AssociatedObject).SelectionStart = text.Length;
                    (this.AssociatedObject as TextBox).TextChanged += TextChanged;
                });
            }
            else
            {
                // Remembered as the value to put back on the next overflow.
                oldValue = text;
            }
            byteArry = null;
        }

        public void PasswordChanged(object sender, RoutedEventArgs e)
        {
            var text = ((PasswordBox)sender).Password;

            var byteArry = System.Text.Encoding.Default.GetBytes(text);

            if (byteArry.Length > this.MaxLength)
            {
                // Same deferred correction as TextChanged; PasswordBox has no public caret
                // property, so the block calls its non-public Select method through reflection,
                // passing the trimmed length.
                this.Dispatcher.BeginInvoke((Action)delegate
                {
                    (this.AssociatedObject as PasswordBox).PasswordChanged -= PasswordChanged;
                    byteArry = System.Text.Encoding.Default.GetBytes(text);
                    while (byteArry.Length > this.MaxLength)
                    {
                        text = text.Remove(text.Length - 1, 1);
                        byteArry = System.Text.Encoding.Default.GetBytes(text);
                    }

                    ((PasswordBox)sender).Password = oldValue;

                    ((PasswordBox)sender).GetType()
                               .GetMethod("Select", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                               .Invoke((PasswordBox)sender, new object[] { text.Length, text.Length });

                    (this.AssociatedObject as PasswordBox).PasswordChanged += PasswordChanged;
                });
            }
            else
            {
                oldValue = text;
            }
            byteArry = null;
        }
    }
}
