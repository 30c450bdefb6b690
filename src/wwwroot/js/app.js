// JS interop helpers called by name from Blazor (IJSRuntime). Plain script, no modules.
(function () {
    'use strict';

    // Minutes west of UTC (the C# side negates it).
    window.getTimezoneOffsetMinutes = function () {
        return new Date().getTimezoneOffset();
    };

    // data is a Uint8Array (byte[]) or a DotNetStreamReference.
    window.downloadFileFromStream = async function (fileName, contentType, data) {
        var bytes = data && typeof data.arrayBuffer === 'function' ? await data.arrayBuffer() : data;
        var blob = new Blob([bytes], { type: contentType || 'application/octet-stream' });
        var url = URL.createObjectURL(blob);
        var a = document.createElement('a');
        a.href = url;
        a.download = fileName || 'download';
        document.body.appendChild(a);
        a.click();
        a.remove();
        setTimeout(function () { URL.revokeObjectURL(url); }, 1000);
    };

    // ---- Avatar crop: #avatar-crop-area is a 280px circle holding one <img> ----
    var CROP_SIZE = 280, ZOOM_MIN = 1, ZOOM_MAX = 3, ZOOM_STEP = 0.2;

    function num(v, d) { var n = parseFloat(v); return isFinite(n) ? n : d; }

    // Crop state lives on the container element; created from its data-* attributes.
    function cropState(id) {
        var el = document.getElementById(id);
        if (!el) return null;
        if (!el.__crop) {
            var img = el.querySelector('img');
            el.__crop = {
                el: el,
                zoom: num(el.dataset.zoom, 1) || 1,
                x: num(el.dataset.offsetX, 0),
                y: num(el.dataset.offsetY, 0),
                natW: num(el.dataset.natW, 0) || (img ? img.naturalWidth : 0),
                natH: num(el.dataset.natH, 0) || (img ? img.naturalHeight : 0)
            };
        }
        return el.__crop;
    }

    // Shorter side = 280 * zoom; square if the natural size is unknown.
    function displaySize(s) {
        var side = CROP_SIZE * s.zoom;
        if (!(s.natW > 0 && s.natH > 0)) return { w: side, h: side };
        var r = s.natW / s.natH;
        return r >= 1 ? { w: side * r, h: side } : { w: side, h: side / r };
    }

    // Keep the circle covered, then write position and size to the img.
    function applyCrop(s) {
        var d = displaySize(s);
        s.x = Math.min(0, Math.max(CROP_SIZE - d.w, s.x));
        s.y = Math.min(0, Math.max(CROP_SIZE - d.h, s.y));
        var img = s.el.querySelector('img');
        if (!img) return;
        img.style.left = s.x + 'px';
        img.style.top = s.y + 'px';
        img.style.width = d.w + 'px';
        img.style.height = d.h + 'px';
    }

    function zoomBy(id, delta) {
        var s = cropState(id);
        if (!s) return;
        var before = displaySize(s);
        var zoom = Math.min(ZOOM_MAX, Math.max(ZOOM_MIN, s.zoom + delta));
        if (zoom === s.zoom) return;
        // Keep the point under the circle's centre fixed.
        var c = CROP_SIZE / 2, fx = (c - s.x) / before.w, fy = (c - s.y) / before.h;
        s.zoom = zoom;
        var after = displaySize(s);
        s.x = c - fx * after.w;
        s.y = c - fy * after.h;
        applyCrop(s);
    }

    window.avatarCrop = {
        getImageDimensions: function (dataUrl) {
            return new Promise(function (resolve) {
                var img = new Image();
                img.onload = function () { resolve({ width: img.naturalWidth, height: img.naturalHeight }); };
                img.onerror = function () { resolve(null); };
                img.src = dataUrl;
            });
        },

        // Wire panning (mouse and touch through pointer events). Once per element.
        initCrop: function (id) {
            var s = cropState(id);
            if (!s || s.wired) return;
            s.wired = true;
            var el = s.el, drag = null;
            el.addEventListener('pointerdown', function (e) {
                drag = { px: e.clientX, py: e.clientY, x: s.x, y: s.y };
                el.setPointerCapture(e.pointerId);
                el.style.cursor = 'grabbing';
                e.preventDefault();
            });
            el.addEventListener('pointermove', function (e) {
                if (!drag) return;
                s.x = drag.x + e.clientX - drag.px;
                s.y = drag.y + e.clientY - drag.py;
                applyCrop(s);
            });
            var end = function () { drag = null; el.style.cursor = 'grab'; };
            el.addEventListener('pointerup', end);
            el.addEventListener('pointercancel', end);
        },

        centerImage: function (id) {
            var s = cropState(id);
            if (!s) return;
            var d = displaySize(s);
            s.x = (CROP_SIZE - d.w) / 2;
            s.y = (CROP_SIZE - d.h) / 2;
            applyCrop(s);
        },

        zoomIn: function (id) { zoomBy(id, ZOOM_STEP); },
        zoomOut: function (id) { zoomBy(id, -ZOOM_STEP); },

        getCropParams: function (id) {
            var s = cropState(id);
            if (!s) return null;
            var d = displaySize(s);
            return { offsetX: s.x, offsetY: s.y, zoom: s.zoom, displayWidth: d.w, displayHeight: d.h };
        }
    };

    // ---- Emoji picker: caret / last-focus tracking for text fields ----
    // Ids may sit on the textarea/input itself or on a wrapper (MudTextField).
    var tracked = new Set(['msg-content-field', 'trigger-keyword-field', 'link-caption-field', 'optout-field', 'welcome-field']);
    var carets = {};        // id -> { el, pos }
    var lastFocused = null;
    var dragEmoji = '';

    function field(id) {
        var el = id && document.getElementById(id);
        if (!el) return null;
        return el.matches('textarea,input') ? el : el.querySelector('textarea,input');
    }

    function trackedId(node) {
        for (; node && node.nodeType === 1; node = node.parentElement) {
            if (node.id && tracked.has(node.id)) return node.id;
        }
        return null;
    }

    function caretOf(el) {
        try { return typeof el.selectionStart === 'number' ? el.selectionStart : null; } catch (e) { return null; }
    }

    // One set of document listeners covers every tracked field, present or future.
    function remember(e) {
        var t = e.target;
        if (!t || !t.matches || !t.matches('textarea,input')) return;
        var id = trackedId(t);
        if (!id) return;
        if (e.type === 'focusin') lastFocused = id;
        var pos = caretOf(t);
        if (pos !== null) carets[id] = { el: t, pos: pos };
    }
    ['focusin', 'focusout', 'keyup', 'click', 'input', 'select'].forEach(function (type) {
        document.addEventListener(type, remember, true);
    });

    // Idempotent; a missing element is fine (tracking is delegated).
    window.ensureEmojiCursorInit = function (elementId) {
        if (!elementId) return;
        tracked.add(elementId);
        var el = field(elementId);
        if (el && el === document.activeElement) {
            lastFocused = elementId;
            var pos = caretOf(el);
            if (pos !== null) carets[elementId] = { el: el, pos: pos };
        }
    };

    // Caret of the field; end of text if unknown; 0 if the field is missing.
    window.getEmojiCursor = function (elementId) {
        var el = field(elementId);
        if (!el) return 0;
        if (el === document.activeElement && caretOf(el) !== null) return caretOf(el);
        var c = carets[elementId];
        return c && c.el === el ? c.pos : (el.value || '').length;
    };

    window.setEmojiCursor = function (elementId, pos) {
        var el = field(elementId);
        if (!el) return;
        pos = Math.max(0, pos | 0);
        carets[elementId] = { el: el, pos: pos };
        var apply = function () {
            try { el.focus(); el.setSelectionRange(pos, pos); } catch (e) { /* input type without selection */ }
        };
        apply();
        // Again after Blazor has rendered the new value (which moves the caret to the end).
        setTimeout(apply, 60);
    };

    // Last focused tracked field still on the page, else null.
    window.getFocusedFieldId = function () {
        return lastFocused && document.getElementById(lastFocused) ? lastFocused : null;
    };

    window.setDragEmoji = function (emoji) { dragEmoji = emoji || ''; };
    window.getDragEmoji = function () { return dragEmoji; };

    // Place the fixed popover next to its own picker button (several pickers may exist).
    window.positionAtButton = function (popoverId, buttonClass) {
        var pop = document.getElementById(popoverId);
        if (!pop) return;
        var btn = null;
        for (var n = pop.previousElementSibling; n && !btn; n = n.previousElementSibling) {
            if (n.classList.contains(buttonClass)) btn = n;
        }
        btn = btn || (pop.parentElement && pop.parentElement.querySelector('.' + buttonClass))
            || document.querySelector('.' + buttonClass);
        if (!btn) return;
        var r = btn.getBoundingClientRect(), p = pop.getBoundingClientRect(), gap = 4, margin = 8;
        var top = r.bottom + gap;
        if (top + p.height > window.innerHeight - margin) top = r.top - p.height - gap;
        var left = Math.min(r.left, window.innerWidth - p.width - margin);
        pop.style.top = Math.max(margin, top) + 'px';
        pop.style.left = Math.max(margin, left) + 'px';
    };

    // Make the popover draggable by its handle. Idempotent per handle element.
    window.initEmojiPick = function (dragHandleId, popoverId) {
        var handle = document.getElementById(dragHandleId);
        var pop = document.getElementById(popoverId);
        if (!handle || !pop || handle.__emojiDrag) return;
        handle.__emojiDrag = true;
        handle.style.touchAction = 'none';
        var drag = null;
        handle.addEventListener('pointerdown', function (e) {
            if (e.target.closest('button')) return; // leave the close button alone
            var r = pop.getBoundingClientRect();
            drag = { dx: e.clientX - r.left, dy: e.clientY - r.top };
            handle.setPointerCapture(e.pointerId);
            e.preventDefault();
        });
        handle.addEventListener('pointermove', function (e) {
            if (!drag) return;
            var maxLeft = window.innerWidth - pop.offsetWidth, maxTop = window.innerHeight - pop.offsetHeight;
            pop.style.left = Math.max(0, Math.min(maxLeft, e.clientX - drag.dx)) + 'px';
            pop.style.top = Math.max(0, Math.min(maxTop, e.clientY - drag.dy)) + 'px';
        });
        var end = function () { drag = null; };
        handle.addEventListener('pointerup', end);
        handle.addEventListener('pointercancel', end);
    };
})();
