/*
 * Dialog logic that lets the user choose a set of item ids from a supplied list and hands the
 * choice back to the caller. OnInitialized seeds a hash set from the preselected ids,
 * FilteredItems derives the visible rows from that set or from the text filter, and the bulk
 * actions act only on those visible rows. Ok closes with the chosen ids, Cancel closes without a
 * result.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MudBlazor;
using SendMessageManagerFrontend.Resources;
using SendMessageManagerFrontend.Services;

namespace SendMessageManagerFrontend.Dialogs
{
    public partial class ContactPickerDialog
    {
        [Inject]
        private IStringLocalizer<Strings> L { get; set; } = default!;

        [Inject]
        private IContactService ContactService { get; set; } = default!;

        [CascadingParameter]
        private IMudDialogInstance MudDialog { get; set; } = default!;

        [Parameter]
        public IReadOnlyCollection<Guid> InitialSelected { get; set; } = new List<Guid>();

        [Parameter]
        public string Title { get; set; } = "Contatos";

        [Parameter]
        public List<PickerItem> Items { get; set; } = new();

        [Parameter]
        public bool StartWithSelected { get; set; }

        private HashSet<Guid> _selected = new();
        private string _filter = "";
        private bool _showSelected;
        private readonly bool _isLoading;

        /// <summary>
        /// In selected-only mode the text filter is ignored; otherwise a blank filter shows every
        /// item. Matching is a case-insensitive substring test on Name or Description, so filter
        /// "ana" matches "Mariana", and a null field never matches.
        /// </summary>
        private IEnumerable<PickerItem> FilteredItems
        {
            get
            {
                var query = Items.AsEnumerable();

                if (_showSelected)
                {
                    query = query.Where(i => _selected.Contains(i.Id));
                }
                else if (!string.IsNullOrWhiteSpace(_filter))
                {
                    query = query.Where(i =>
                        (i.Name != null && i.Name.Contains(_filter, StringComparison.OrdinalIgnoreCase)) ||
                        (i.Description != null && i.Description.Contains(_filter, StringComparison.OrdinalIgnoreCase)));
                }

                return query;
            }
        }

        protected override void OnInitialized()
        {
            // A null InitialSelected yields an empty selection, and duplicate ids collapse into
            // one entry.
            _selected = new HashSet<Guid>(InitialSelected ?? new List<Guid>());
            // Selected-only mode starts only when at least one id is preselected, so the dialog
            // never opens on an empty list.
            _showSelected = StartWithSelected && _selected.Count > 0;
        }

        private void ToggleSingle(PickerItem item)
        {
            if (_selected.Contains(item.Id))
                _selected.Remove(item.Id);
            else
                _selected.Add(item.Id);
        }

        private void SelectAll()
        {
            // Enumerating FilteredItems means bulk selection touches only rows currently shown;
            // adding an id already present changes nothing.
            foreach (var item in FilteredItems)
                _selected.Add(item.Id);
        }

        private void SelectNone()
        {
            foreach (var item in FilteredItems)
                _selected.Remove(item.Id);
        }

        private void ToggleShowSelected()
        {
            _showSelected = !_showSelected;
            // Clearing the filter makes leaving selected-only mode show the full list again.
            if (_showSelected)
                _filter = "";
        }

        /// <summary>
        /// The result is a new list copied from the set, so later changes to the set do not reach
        /// it.
        /// </summary>
        private void Ok() => MudDialog.Close(DialogResult.Ok(new List<Guid>(_selected)));
        private void Cancel() => MudDialog.Cancel();

        public record PickerItem(Guid Id, string Name, string? Description);
    }
}
