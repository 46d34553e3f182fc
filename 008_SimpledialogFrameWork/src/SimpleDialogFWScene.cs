/*
 * A scene is a component that owns a flat list of child components together with its background
 * color, background image path and active flag. Typed lookups filter that list by runtime type on
 * every call and then search by name, so they reflect the list at call time and return new lists
 * rather than live views.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SKColor = SkiaSharp.SKColor;

namespace SimpledialogFrameWork
{
    public class SimpleDialogFWScene : Componentbase
    {
        /// <summary>
        /// Holds every child kind in one list; order matters because name lookups return the first
        /// match.
        /// </summary>
        internal List<Componentbase> Componentlist;
        public bool ISActive;
        internal string backgroundImagePath;
        /// <summary>
        /// Raw ARGB value; BackgroundColor converts it on each read.
        /// </summary>
        internal uint backgroundColor;

        /// <summary>
        /// The cast keeps the bits in the default unchecked context: 0xFF0000FF becomes a negative
        /// int, which Color.FromArgb reads as opaque blue.
        /// </summary>
        internal Color BackgroundColor => Color.FromArgb((int)backgroundColor);

        /// <summary>
        /// Stores color and image path as given; the scene starts inactive and empty.
        /// </summary>
        internal SimpleDialogFWScene(string name, uint argb32, string backgroundImagePath, (int,int ) location, (int,int) size):base()
        {
            Name = name;
            LocationTup = location;
            SizeTup = size;
            backgroundColor = argb32;
            this.backgroundImagePath = backgroundImagePath;
            Componentlist = new List<Componentbase>();
            ISActive = false;
        }

        /// <summary>
        /// `is T` also matches subclasses of T; each call builds a new list, so adding to the
        /// result does not change the scene.
        /// </summary>
        internal List<T> GetComponents<T> ()where T:Componentbase
        {
            return Componentlist.Where(x => x is T).Cast<T>().ToList();
        }
        /// <summary>
        /// List.Find returns null when no name matches; with duplicate names the one earlier in
        /// Componentlist wins.
        /// </summary>
        public SimpleDialogFWButton getButton(string Name) { return getButtonList().Find(x => x.Name == Name); }
        public List<SimpleDialogFWButton> getButtonList() { return this.GetComponents<SimpleDialogFWButton>(); }

        public SimpleDialogFWRadioButton getRadioButton(string Name) { return getRadioButtonList().Find(x => x.Name == Name); }
        public List<SimpleDialogFWRadioButton> getRadioButtonList() { return this.GetComponents<SimpleDialogFWRadioButton>(); }
        /// <summary>
        /// Group 0 returns every radio button whose group was never set; an unknown group gives an
        /// empty list, not null.
        /// </summary>
        public List<SimpleDialogFWRadioButton> getRadioButtonListGroup(int GroupNo) { return getRadioButtonList().FindAll(radio => radio.RadioButtonGroupNo == GroupNo); }

        public SimpleDialogFWCheckBox getCheckBox(string Name) { return getCheckBoxList().Find(x => x.Name == Name); }
        public List<SimpleDialogFWCheckBox> getCheckBoxList() { return this.GetComponents<SimpleDialogFWCheckBox>(); }

        public SimpleDialogFWTextField getTextField(string Name) { return getTextFieldList().Find(x => x.Name == Name); }
        public List<SimpleDialogFWTextField> getTextFieldList() { return this.GetComponents<SimpleDialogFWTextField>(); }


        public SimpleDialogFWLabel getLabel(string Name) { return getLabelList().Find(x => x.Name == Name); }
        public List<SimpleDialogFWLabel> getLabelList() { return this.GetComponents<SimpleDialogFWLabel>(); }


        public SimpleDialogFWImage getImage(string Name) { return getImageList().Find(x => x.Name == Name); }
        public List<SimpleDialogFWImage> getImageList() { return this.GetComponents<SimpleDialogFWImage>(); }


        public SimpleDialogFWRectangle getRectangle(string Name) { return getRectangleList().Find(x => x.Name == Name); }
        public List<SimpleDialogFWRectangle> getRectangleList() { return this.GetComponents<SimpleDialogFWRectangle>(); }


        public SimpleDialogFWRichText getRichText(string Name) { return getRichTextList().Find(x => x.Name == Name); }
        public List<SimpleDialogFWRichText> getRichTextList() { return this.GetComponents<SimpleDialogFWRichText>(); }

        public SimpleDialogFWBox getBox(string Name) { return getBoxList().Find(x => x.Name == Name); }
        public List<SimpleDialogFWBox> getBoxList() { return this.GetComponents<SimpleDialogFWBox>(); }


        public SimpleDialogFWComboBox getComboBox(string Name) { return getComboBoxList().Find(x => x.Name == Name); }
        public List<SimpleDialogFWComboBox> getComboBoxList() { return this.GetComponents<SimpleDialogFWComboBox>(); }

        /// <summary>
        /// Internal, unlike the other lookups, but the same first-match-by-name search.
        /// </summary>
        internal SimpleDialogFWLabelBox getLabelBox(string Name) { return getLabelBoxList().Find(x => x.Name == Name); }
        internal List<SimpleDialogFWLabelBox> getLabelBoxList() { return this.GetComponents<SimpleDialogFWLabelBox>(); }

        public SimpleDialogFWListBox getListBox(string Name) { return getListBoxList().Find(SimpleDialogFWListBox => SimpleDialogFWListBox.Name == Name); }
        public List<SimpleDialogFWListBox> getListBoxList() { return this.GetComponents<SimpleDialogFWListBox>(); }
    }
}
