using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Threading;
using static MudBlazor.CategoryTypes;

namespace SendMessageManagerFrontend.Pages
{
    [Authorize(Roles = "admin")]
    [Route("/admin")]
    public partial class Admin : ComponentBase, IDisposable
    {
        private Services.AdminDashboardDto _dashboard;
        /// <summary>
        /// Starts as an empty list rather than null, so the page can enumerate users before the
        /// first load.
        /// </summary>
        private List<Services.AdminUserDto> _users = new();
        /// <summary>
        /// Starts as an empty summary so queue counts have an object to read before data arrives.
        /// </summary>
        private DTOs.HangfireQueueSummaryDto _hangfireSummary = new();

        private bool _bannedFilter = false;

        private bool _isAdmin = false;
        private bool _isSuperAdmin = false;

        /// <summary>
        /// Zero selects the first tab.
        /// </summary>
        private int _activeTab = 0;

        private MudTable<DTOs.HangfireJobDto>? _jobTable;

        private Services.WhatsAppStatusResponse? _notifierStatus;
        private bool _isConnecting;

        private CancellationTokenSource? _pollingCts;

        /// <summary>
        /// Defaults to UTC until another time zone is assigned.
        /// </summary>
        private TimeZoneInfo _userTimeZone = TimeZoneInfo.Utc;

        // Estado das travas de segurança
        private bool _proxyEnabled;
        private bool _inviteOnly;
        private bool _isForcingRotation;
    }
}
