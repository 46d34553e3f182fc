using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static LanguageExt.Prelude;

namespace Sig.PdfClient
{
    /// <summary>
    /// The radio buttons is a group of toggle buttons bound to a single field name.
    /// </summary>
    public class RadioButton : ButtonField
    {
        /// <summary>
        /// Positions of the corresponding choices.
        /// </summary>
        public IEnumerable<FieldPosition> Positions { get; internal set; }

        /// <summary>
        /// The collection of possible choices for this field.
        /// </summary>
        public IEnumerable<string> Choices { get; internal set; }

        /// <summary>
        /// The collection of current field value.
        /// </summary>
        public IEnumerable<string> Selection { get; private set; }

        /// <summary>
        /// Unlike ChoiceField, null is treated as an empty selection. On a failed update the
        /// previous selection is restored.
        /// </summary>
        public async Task<bool> SetSelectionAsync(IEnumerable<string> selection)
        {
            selection ??= new List<string>();
            if (Selection.SequenceEqual(selection))
                return true;
            var oldSelection = Selection;
            Selection = selection;
            if (await client.UpdateFieldAsync(this).NoSync())
                return true;
            Selection = oldSelection;
            return false;
        }

        /// <summary>
        /// Select none, or the choice matching the given value..
        /// </summary>
        public async Task<bool> SelectOneAsync(string selection)
            => await Optional(selection)
                .Match(
                    x => SetSelectionAsync(new List<string> {x}).NoSync(),
                    () => SetSelectionAsync(new List<string>()).NoSync());

        /// <summary>
        /// The field is in off state, no option selected.
        /// </summary>
        public bool IsOff => Selection.Any() == false
                             || Selection.Contains("Off")
                             || Selection.Contains("");

        /// <summary>
        /// Positions and Choices stay null until they are set internally.
        /// </summary>
        internal RadioButton(Client client, IEnumerable<string> selection) : base(client)
        {
            Selection = selection;
        }
    }
}
