/*
 * Builds the wizard pages' bottom button rows: New makes an auto-sized button wired to its click
 * handler, and Create docks the buttons in a bottom panel flowing right to left, so the first one
 * passed sits rightmost.
 */
using System;
using System.Windows.Forms;

namespace ECommunication.UI.PVZP
{
    /// <summary>
    /// Radek tlacitek dole na strankach pruvodce PVZP.
    /// </summary>
    internal static class WizzardButtons
    {
        public static Button New(string text, EventHandler click)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            return button;
        }

        public static FlowLayoutPanel Create(params Button[] buttons)
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            panel.Controls.AddRange(buttons);
            return panel;
        }
    }
}
