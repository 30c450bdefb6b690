/*
 * Each helper opens a MudTable or MudTableSortLabel for a row type T, sets its parameters under
 * the sequence numbers the caller passes and closes the component. Because T is inferred from the
 * arguments, the caller never has to name the row type. The two table helpers differ only in the
 * NoRecordsContent parameter. All eight numbered sort-label helpers forward to SortLabel, so any
 * change to how a sort label is built belongs there.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace __Blazor.SendMessageManagerFrontend.Components.ProxyAdmin.ErrorLogsPanel
{
    /// <summary>
    /// The generic-component helpers that Razor emits beside ErrorLogsPanel's markup, which the
    /// committed render code calls.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Hover, Elevation and Dense are typed object, so any value passes through unchecked. A
        /// value of the wrong type fails only when the table applies its parameters, not in this
        /// method.
        /// </summary>
        public static void CreateMudTable_0<T>(RenderTreeBuilder builder, int seq, int seq0, IEnumerable<T> items, int seq1, object hover, int seq2, object elevation, int seq3, object dense, int seq4, RenderFragment header, int seq5, RenderFragment<T> row)
        {
            // Blazor's diffing relies on each frame keeping the same sequence number between
            // renders. Taking every number from the caller keeps them fixed for each call site.
            builder.OpenComponent<MudTable<T>>(seq);
            builder.AddComponentParameter(seq0, "Items", items);
            builder.AddComponentParameter(seq1, "Hover", hover);
            builder.AddComponentParameter(seq2, "Elevation", elevation);
            builder.AddComponentParameter(seq3, "Dense", dense);
            builder.AddComponentParameter(seq4, "HeaderContent", header);
            builder.AddComponentParameter(seq5, "RowTemplate", row);
            builder.CloseComponent();
        }

        /// <summary>
        /// Does the same as CreateMudTable_0 and also sets NoRecordsContent, which MudTable renders
        /// when Items has no rows.
        /// </summary>
        public static void CreateMudTable_3<T>(RenderTreeBuilder builder, int seq, int seq0, IEnumerable<T> items, int seq1, object hover, int seq2, object elevation, int seq3, object dense, int seq4, RenderFragment header, int seq5, RenderFragment<T> row, int seq6, RenderFragment noRecords)
        {
            builder.OpenComponent<MudTable<T>>(seq);
            builder.AddComponentParameter(seq0, "Items", items);
            builder.AddComponentParameter(seq1, "Hover", hover);
            builder.AddComponentParameter(seq2, "Elevation", elevation);
            builder.AddComponentParameter(seq3, "Dense", dense);
            builder.AddComponentParameter(seq4, "HeaderContent", header);
            builder.AddComponentParameter(seq5, "RowTemplate", row);
            builder.AddComponentParameter(seq6, "NoRecordsContent", noRecords);
            builder.CloseComponent();
        }

        /// <summary>
        /// Each of these bodies passes its arguments to SortLabel unchanged, in the same order.
        /// </summary>
        public static void CreateMudTableSortLabel_1<T>(RenderTreeBuilder builder, int seq, int seq0, Func<T, object> sortBy, int seq1, RenderFragment content) => SortLabel(builder, seq, seq0, sortBy, seq1, content);
        public static void CreateMudTableSortLabel_2<T>(RenderTreeBuilder builder, int seq, int seq0, Func<T, object> sortBy, int seq1, RenderFragment content) => SortLabel(builder, seq, seq0, sortBy, seq1, content);
        public static void CreateMudTableSortLabel_4<T>(RenderTreeBuilder builder, int seq, int seq0, Func<T, object> sortBy, int seq1, RenderFragment content) => SortLabel(builder, seq, seq0, sortBy, seq1, content);
        public static void CreateMudTableSortLabel_5<T>(RenderTreeBuilder builder, int seq, int seq0, Func<T, object> sortBy, int seq1, RenderFragment content) => SortLabel(builder, seq, seq0, sortBy, seq1, content);
        public static void CreateMudTableSortLabel_6<T>(RenderTreeBuilder builder, int seq, int seq0, Func<T, object> sortBy, int seq1, RenderFragment content) => SortLabel(builder, seq, seq0, sortBy, seq1, content);
        public static void CreateMudTableSortLabel_7<T>(RenderTreeBuilder builder, int seq, int seq0, Func<T, object> sortBy, int seq1, RenderFragment content) => SortLabel(builder, seq, seq0, sortBy, seq1, content);
        public static void CreateMudTableSortLabel_8<T>(RenderTreeBuilder builder, int seq, int seq0, Func<T, object> sortBy, int seq1, RenderFragment content) => SortLabel(builder, seq, seq0, sortBy, seq1, content);
        public static void CreateMudTableSortLabel_9<T>(RenderTreeBuilder builder, int seq, int seq0, Func<T, object> sortBy, int seq1, RenderFragment content) => SortLabel(builder, seq, seq0, sortBy, seq1, content);

        /// <summary>
        /// T must be the table's row type, so that SortBy can read a row. Its Func&lt;T, object&gt;
        /// type boxes value-type sort keys.
        /// </summary>
        private static void SortLabel<T>(RenderTreeBuilder builder, int seq, int seq0, Func<T, object> sortBy, int seq1, RenderFragment content)
        {
            builder.OpenComponent<MudTableSortLabel<T>>(seq);
            builder.AddComponentParameter(seq0, "SortBy", sortBy);
            builder.AddComponentParameter(seq1, "ChildContent", content);
            builder.CloseComponent();
        }
    }
}
