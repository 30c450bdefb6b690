/*
 * Shows a toggleable emoji popover and uses JavaScript interop after each render to set up the
 * target field, place the popover and enable dragging. Toggle only flips state; the next render
 * does the placement.
 */
using System;

using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace SendMessageManagerFrontend.Components
{
    public partial class EmojiPicker
{
    private bool _open;
    /// <summary>
    /// The Guid suffix gives each picker instance its own element ids, so several pickers on one
    /// page don't collide.
    /// </summary>
    private readonly string _popoverId  = $"ep-{System.Guid.NewGuid():N}";
    private readonly string _dragHandleId  = $"ed-{System.Guid.NewGuid():N}";
    private bool _needPos;

    /// <summary>Called when the user clicks an emoji to insert it.</summary>
    [Parameter] public EventCallback<string> OnEmojiSelected { get; set; }

    [Parameter] public string TargetElementId { get; set; } = "msg-content-field";

    /// <summary>Called after render so we can position the popover relative to the button.</summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await Js.InvokeVoidAsync("ensureEmojiCursorInit", TargetElementId);

        if (_open && _needPos)
        {
            // Cleared before the call so the popover is placed once per opening, not on every
            // rerender.
            _needPos = false;
            await Js.InvokeVoidAsync("positionAtButton", _popoverId, "emoji-btn");
        }

        if (_open)
            await Js.InvokeVoidAsync("initEmojiPick", _dragHandleId, _popoverId);
    }

    private async Task Toggle(MouseEventArgs e)
    {
        _open = !_open;
        if (_open) _needPos = true;
    }
}
}
