/*
 * A checkable popup-menu item: its constructors pass straight to the DevExpress check item, and it
 * adds a Name property that reads and writes the same text as Caption.
 */
using DevExpress.Utils.Menu;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SvgIconBuilder.Components {
    public class CategoriesMenuItem : DXMenuCheckItem {
        public CategoriesMenuItem() { }
        public CategoriesMenuItem(string caption) : base(caption) { }
        public CategoriesMenuItem(string caption, bool check) : base(caption, check) { }
        public CategoriesMenuItem(string caption, bool check, Image image, EventHandler checkedChanged) : base(caption, check, image, checkedChanged) { }
        /// <summary>
        /// Name has no storage of its own, so setting it replaces the visible caption.
        /// </summary>
        public virtual string Name {
            get {
                return Caption;
            }
            set {
                Caption = value;
            }
        }
    }
}
