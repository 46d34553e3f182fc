/*
 * Models an AcroForm choice field as client-side state plus one mutating call. The properties are
 * filled internally. SetSelectionAsync changes Selection locally, asks the client to update the
 * field from this object, and rolls the property back when the update fails. ComboBox and ListBox
 * add nothing of their own; each is built by copying an existing ChoiceField.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sig.PdfClient
{
    /// <summary>
    /// A field in a PDF Acro form whose value must be chosen
    /// among a set of possibilities (or entered explicitly).
    /// </summary>
    public class ChoiceField : Field
    {
        /// <summary>True if the choices are sorted.</summary>
        public bool IsSort { get; internal set; }

        /// <summary>
        /// Every offered value; Selection holds the subset currently chosen.
        /// </summary>
        public IEnumerable<string> Choices { get; internal set; } = new List<string>();

        public IEnumerable<string> Selection { get; internal set; } = new List<string>();

        public bool IsMultiSelect { get; internal set; }

        public bool DoNotSpellCheck { get; internal set; }
        public bool IsCommitOnSetChange { get; internal set; }

        public ITextAppearance TextAppearance { get; internal set; } = new TextAppearance(Font.HELVETICA);

        public IEnumerable<string> DisplayValues { get; internal set; } = new List<string>();

        private ChoiceField(Field field) : base(field)
        {
            FieldType = "Ch";
        }

        internal ChoiceField(Client client) : base(client)
        {
            FieldType = "Ch";
        }

        /// <summary>
        /// Copies the base Field members first, then the choice members. Collections are assigned
        /// by reference, so the copy and the source share the same Choices, Selection and
        /// DisplayValues instances.
        /// </summary>
        internal ChoiceField(ChoiceField field) :
            this((Field) field)
        {
            IsSort = field.IsSort;
            IsMultiSelect = field.IsMultiSelect;
            DoNotSpellCheck = field.DoNotSpellCheck;
            IsCommitOnSetChange = field.IsCommitOnSetChange;
            Selection = field.Selection;
            Choices = field.Choices;
            client = field.client;
            TextAppearance = field.TextAppearance;
            DisplayValues = field.DisplayValues;
        }

        /// <summary>
        /// Returns true with no service call when the new sequence equals the current one element
        /// by element. The selection must not be null, since SequenceEqual rejects a null argument.
        /// </summary>
        public async Task<bool> SetSelectionAsync(IEnumerable<string> selection)
        {
            if (Selection.SequenceEqual(selection))
                return true;
            var oldSelection = Selection;
            Selection = selection;
            if (await client.UpdateFieldAsync(this).NoSync())
                return true;
            Selection = oldSelection;
            return false;
        }
    }

    /// <summary>
    /// A choice field with combo box set.
    /// </summary>
    public class ComboBox : ChoiceField
    {
        internal ComboBox(ChoiceField field) : base(field)
        {
        }
    }
}
