/*
 * Implements the IAdminApi client as a nested class that turns each interface call into an
 * HttpRequestMessage and hands it to GeneratedRequestRunner.SendAsync, which returns the
 * Task<ApiResponse<T>> the caller awaits. Every method follows one path: read _settings once,
 * build a relative path (a fixed string, a route template with placeholder offsets, or a
 * query-string builder), resolve it against Client using settings.UrlResolution, create the
 * request, attach configured options and descriptive properties, then send. The twelve read
 * methods use GET and the four user actions (disconnect, logout, ban, unban) use POST with no
 * body. Each method passes CancellationToken.None, so a caller cannot cancel through a token.
 */
#nullable disable
#pragma warning disable
namespace Refit.Implementation
{
    internal static partial class GeneratedSendMessageManagerFrontend
    {
    private sealed partial class SendMessageManagerFrontendServicesIAdminApi : global::SendMessageManagerFrontend.Services.IAdminApi
    {
        /// <inheritdoc />
        [global::System.Diagnostics.DebuggerStepThrough]
        public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WebshareProxyListDto>> GetWebshareProxyListAsync(int page, int pageSize)
        {
            // Reads _settings once into a local, so URL formatting, URL resolution, request
            // options and sending all use the same settings object for this call even if the field
            // is reassigned while the method runs.
            var ___settings = this._settings;

            // Build the relative URL
            var ___usesDefaultUrlFormatting = global::Refit.Implementation.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(___settings);
            // The builder starts from the fixed list path, and keys are added by the calls below
            // in the order page, then pageSize.
            var ___querySegments = new global::Refit.Implementation.GeneratedQueryStringBuilder("/api/v1/admin/proxy/webshare/list");
            // The formatting mode is checked separately for each parameter. With default
            // formatting the raw int goes straight to the builder; otherwise it is first turned
            // into a string by FormatUrlParameter. Both parameters are non-nullable ints, so,
            // unlike the optional strings in other methods, both keys are added on every call,
            // including when page or pageSize is 0 or negative.
            if (___usesDefaultUrlFormatting)
            {
                // Default mode passes the int itself with a null third argument, leaving its text
                // form to AddFormattedPreEscapedKey.
                ___querySegments.AddFormattedPreEscapedKey("page", page, null);
            }
            else
            {
                // Custom mode converts the value to a string before it is added, giving
                // FormatUrlParameter the settings, the value, ______pageAttributeProvider2 and the
                // declared type int, so the configured formatter sees the parameter's attributes
                // and type.
                ___querySegments.AddPreEscapedKey("page", global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(___settings, page, ______pageAttributeProvider2, typeof(int)), false);
            }
            if (___usesDefaultUrlFormatting)
            {
                // Same default handling as page, under the key pageSize.
                ___querySegments.AddFormattedPreEscapedKey("pageSize", pageSize, null);
            }
            else
            {
                // Same custom conversion as page, but with ______pageSizeAttributeProvider1 as the
                // attribute provider.
                ___querySegments.AddPreEscapedKey("pageSize", global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(___settings, pageSize, ______pageSizeAttributeProvider1, typeof(int)), false);
            }
            // Produces the relative path with its query text; it is not yet combined with the
            // client's base address.
            var ___urlPath = ___querySegments.Build();
            // Resolves the relative path against this.Client according to settings.UrlResolution;
            // the GET request below is created with this result.
            var ___uri = global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(this.Client, ___urlPath, ___settings.UrlResolution);

            // Create Request
            var ___request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, ___uri);
            // Applies the request options configured in settings for the IAdminApi interface type,
            // before the per-method properties below are added to the same request.
            global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(___request, ___settings, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
            // Tags the request with the interface method name as a string, so anything that later
            // handles the request can read which call produced it.
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.MethodName, "GetWebshareProxyListAsync");
            // Stores the unexpanded path template rather than the resolved URL, so the value is
            // the same whatever page and pageSize were.
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/proxy/webshare/list");
            // Argument values are attached only when CaptureMethodArguments is enabled; otherwise
            // the request carries no MethodArguments entry at all.
            if (___settings.CaptureMethodArguments)
            {
                // The array keeps the interface's parameter order, page then pageSize, with both
                // ints boxed as objects.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object?[]>(___request, global::Refit.HttpRequestMessageOptions.MethodArguments, [page, pageSize]);
            }

            // Return Task
            return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WebshareProxyListDto>, global::SendMessageManagerFrontend.Services.WebshareProxyListDto>(
                this.Client,
                ___request,
                ___settings,
                true,
                true,
                false,
                global::System.Threading.CancellationToken.None);
        }

        /// <inheritdoc />
        [global::System.Diagnostics.DebuggerStepThrough]
        public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.Services.WebshareStatsDto>>> GetWebshareStatsAsync(string? from, string? toDate)
        {
            // Fetches the stats list, optionally limited by two date strings; either bound can be
            // left out by passing null.
            var ___settings = this._settings;

            // Build the relative URL
            var ___usesDefaultUrlFormatting = global::Refit.Implementation.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(___settings);
            // There are no int parameters here, so the builder only ever receives the optional
            // date strings; with both null it holds no keys and the request goes to the bare stats
            // path.
            var ___querySegments = new global::Refit.Implementation.GeneratedQueryStringBuilder("/api/v1/admin/proxy/webshare/stats");
            // A null from leaves the key out entirely instead of sending an empty value; an empty
            // string is not null and is still added.
            if (from != null)
            {
                // With default formatting the string is used as given; otherwise
                // FormatUrlParameter converts it with ______fromAttributeProvider. The text is not
                // parsed or validated as a date here, so the server decides what formats it
                // accepts.
                ___querySegments.AddPreEscapedKey("from", ___usesDefaultUrlFormatting ? from : global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(___settings, from, ______fromAttributeProvider, typeof(string)), false);
            }
            // Checked independently of from, so either bound can be sent alone; for example from
            // set and toDate null adds only the from key.
            if (toDate != null)
            {
                // Same handling as from, with ______toDateAttributeProvider used in custom mode.
                ___querySegments.AddPreEscapedKey("toDate", ___usesDefaultUrlFormatting ? toDate : global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(___settings, toDate, ______toDateAttributeProvider, typeof(string)), false);
            }
            // Builds the path with zero, one or two query keys, depending on which bounds were
            // supplied.
            var ___urlPath = ___querySegments.Build();
            // Resolved against Client in the same way as every other method here.
            var ___uri = global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(this.Client, ___urlPath, ___settings.UrlResolution);

            // Create Request
            var ___request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, ___uri);
            // Options are keyed by the IAdminApi interface type, not by this method, so they are
            // the same for every call in this class.
            global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(___request, ___settings, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
            // Method name recorded for this call.
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.MethodName, "GetWebshareStatsAsync");
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/proxy/webshare/stats");
            // Capture happens regardless of which filters were supplied.
            if (___settings.CaptureMethodArguments)
            {
                // Both values are captured even when null, so an unfiltered call records two null
                // entries rather than an empty array.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object?[]>(___request, global::Refit.HttpRequestMessageOptions.MethodArguments, [from, toDate]);
            }

            // Return Task
            return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.Services.WebshareStatsDto>>, global::System.Collections.Generic.List<global::SendMessageManagerFrontend.Services.WebshareStatsDto>>(
                this.Client,
                ___request,
                ___settings,
                true,
                true,
                false,
                global::System.Threading.CancellationToken.None);
        }

        /// <inheritdoc />
        [global::System.Diagnostics.DebuggerStepThrough]
        public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WebshareActivityListDto>> GetWebshareActivityAsync(int page, int pageSize, string? from, string? toDate)
        {
            // Combines the paging of GetWebshareProxyListAsync with the optional date bounds of
            // GetWebshareStatsAsync, against the activity path.
            var ___settings = this._settings;

            // Build the relative URL
            var ___usesDefaultUrlFormatting = global::Refit.Implementation.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(___settings);
            // Keys are added in the order page, pageSize, from, toDate; for example page 2,
            // pageSize 50, from null and toDate set produce three keys: page, pageSize and toDate.
            var ___querySegments = new global::Refit.Implementation.GeneratedQueryStringBuilder("/api/v1/admin/proxy/webshare/activity");
            // page is always added because it is a non-nullable int; only the formatting mode
            // varies.
            if (___usesDefaultUrlFormatting)
            {
                // Default mode hands the raw int to the builder with a null third argument.
                ___querySegments.AddFormattedPreEscapedKey("page", page, null);
            }
            else
            {
                // Custom mode formats with ______pageAttributeProvider3, which is a different
                // provider field from the one GetWebshareProxyListAsync uses for its own page
                // parameter.
                ___querySegments.AddPreEscapedKey("page", global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(___settings, page, ______pageAttributeProvider3, typeof(int)), false);
            }
            if (___usesDefaultUrlFormatting)
            {
                // pageSize is likewise always present in the query.
                ___querySegments.AddFormattedPreEscapedKey("pageSize", pageSize, null);
            }
            else
            {
                // Custom formatting for pageSize uses ______pageSizeAttributeProvider2.
                ___querySegments.AddPreEscapedKey("pageSize", global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(___settings, pageSize, ______pageSizeAttributeProvider2, typeof(int)), false);
            }
            // The date bounds are optional: a null value drops its key, exactly as in
            // GetWebshareStatsAsync.
            if (from != null)
            {
                // Custom mode uses ______fromAttributeProvider0, not the
                // ______fromAttributeProvider field used by GetWebshareStatsAsync.
                ___querySegments.AddPreEscapedKey("from", ___usesDefaultUrlFormatting ? from : global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(___settings, from, ______fromAttributeProvider0, typeof(string)), false);
            }
            // toDate is checked separately, so an open-ended range with only one bound is
            // possible.
            if (toDate != null)
            {
                // Custom mode uses ______toDateAttributeProvider0.
                ___querySegments.AddPreEscapedKey("toDate", ___usesDefaultUrlFormatting ? toDate : global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(___settings, toDate, ______toDateAttributeProvider0, typeof(string)), false);
            }
            // Builds the path with two to four query keys.
            var ___urlPath = ___querySegments.Build();
            // Resolved against Client using settings.UrlResolution.
            var ___uri = global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(this.Client, ___urlPath, ___settings.UrlResolution);

            // Create Request
            var ___request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, ___uri);
            // Same interface-level options as the other methods.
            global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(___request, ___settings, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.MethodName, "GetWebshareActivityAsync");
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/proxy/webshare/activity");
            // Capture is independent of which optional bounds were supplied.
            if (___settings.CaptureMethodArguments)
            {
                // Four entries in declaration order; the ints are boxed and null strings stay
                // null, so the array length is always four.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object?[]>(___request, global::Refit.HttpRequestMessageOptions.MethodArguments, [page, pageSize, from, toDate]);
            }

            // Return Task
            return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WebshareActivityListDto>, global::SendMessageManagerFrontend.Services.WebshareActivityListDto>(
                this.Client,
                ___request,
                ___settings,
                true,
                true,
                false,
                global::System.Threading.CancellationToken.None);
        }

        /// <inheritdoc />
        [global::System.Diagnostics.DebuggerStepThrough]
        public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WebsharePlanDto>> GetWebsharePlanAsync()
        {
            // Takes no parameters, so the relative path is a literal and no formatting-mode check
            // or query builder is needed.
            var ___settings = this._settings;

            // Build the relative URL
            var ___urlPath = "/api/v1/admin/proxy/webshare/plan";
            // The literal path is resolved against Client using settings.UrlResolution.
            var ___uri = global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(this.Client, ___urlPath, ___settings.UrlResolution);

            // Create Request
            var ___request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, ___uri);
            // Interface-level options are applied as in every other method.
            global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(___request, ___settings, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.MethodName, "GetWebsharePlanAsync");
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/proxy/webshare/plan");
            // Capture is still checked even though there are no arguments.
            if (___settings.CaptureMethodArguments)
            {
                // With capture on, an empty array is attached rather than no entry, so a
                // parameterless call can be told apart from one made with capture off.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object?[]>(___request, global::Refit.HttpRequestMessageOptions.MethodArguments, []);
            }

            // Return Task
            return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WebsharePlanDto>, global::SendMessageManagerFrontend.Services.WebsharePlanDto>(
                this.Client,
                ___request,
                ___settings,
                true,
                true,
                false,
                global::System.Threading.CancellationToken.None);
        }

        /// <inheritdoc />
        [global::System.Diagnostics.DebuggerStepThrough]
        public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.ProxySyncStatusDto>> GetProxySyncStatusAsync()
        {
            // Parameterless GET of the sync-status path under the proxy routes, returning a
            // ProxySyncStatusDto.
            var ___settings = this._settings;

            // Build the relative URL
            var ___urlPath = "/api/v1/admin/proxy/sync-status";
            // Resolved the same way as the other fixed paths.
            var ___uri = global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(this.Client, ___urlPath, ___settings.UrlResolution);

            // Create Request
            var ___request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, ___uri);
            // Interface-level options applied before the method-specific properties.
            global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(___request, ___settings, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.MethodName, "GetProxySyncStatusAsync");
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/proxy/sync-status");
            if (___settings.CaptureMethodArguments)
            {
                // Empty argument array, attached only when capture is enabled.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object?[]>(___request, global::Refit.HttpRequestMessageOptions.MethodArguments, []);
            }

            // Return Task
            return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.ProxySyncStatusDto>, global::SendMessageManagerFrontend.Services.ProxySyncStatusDto>(
                this.Client,
                ___request,
                ___settings,
                true,
                true,
                false,
                global::System.Threading.CancellationToken.None);
        }

        /// <inheritdoc />
        [global::System.Diagnostics.DebuggerStepThrough]
        public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.Services.ProxyCountryConfigDto>>> GetProxyCountryConfigsAsync()
        {
            // Parameterless GET returning a list of ProxyCountryConfigDto from the countries path.
            var ___settings = this._settings;

            // Build the relative URL
            var ___urlPath = "/api/v1/admin/proxy/countries";
            // Resolved the same way as the other fixed paths.
            var ___uri = global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(this.Client, ___urlPath, ___settings.UrlResolution);

            // Create Request
            var ___request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, ___uri);
            // Interface-level options applied.
            global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(___request, ___settings, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.MethodName, "GetProxyCountryConfigsAsync");
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/proxy/countries");
            if (___settings.CaptureMethodArguments)
            {
                // Empty argument array, attached only when capture is enabled.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object?[]>(___request, global::Refit.HttpRequestMessageOptions.MethodArguments, []);
            }

            // Return Task
            return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.Services.ProxyCountryConfigDto>>, global::System.Collections.Generic.List<global::SendMessageManagerFrontend.Services.ProxyCountryConfigDto>>(
                this.Client,
                ___request,
                ___settings,
                true,
                true,
                false,
                global::System.Threading.CancellationToken.None);
        }

        /// <inheritdoc />
        [global::System.Diagnostics.DebuggerStepThrough]
        public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.Services.InstanceProxyAssignmentDto>>> GetInstanceProxyAssignmentsAsync()
        {
            // Parameterless GET of the assignments path, which sits under the countries path used
            // by GetProxyCountryConfigsAsync; it returns a list of InstanceProxyAssignmentDto.
            var ___settings = this._settings;

            // Build the relative URL
            var ___urlPath = "/api/v1/admin/proxy/countries/assignments";
            // Because the template is a literal, the path is resolved here without any route
            // substitution.
            var ___uri = global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(this.Client, ___urlPath, ___settings.UrlResolution);

            // Create Request
            var ___request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, ___uri);
            // Interface-level options applied.
            global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(___request, ___settings, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.MethodName, "GetInstanceProxyAssignmentsAsync");
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/proxy/countries/assignments");
            if (___settings.CaptureMethodArguments)
            {
                // Empty argument array, attached only when capture is enabled.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object?[]>(___request, global::Refit.HttpRequestMessageOptions.MethodArguments, []);
            }

            // Return Task
            return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.Services.InstanceProxyAssignmentDto>>, global::System.Collections.Generic.List<global::SendMessageManagerFrontend.Services.InstanceProxyAssignmentDto>>(
                this.Client,
                ___request,
                ___settings,
                true,
                true,
                false,
                global::System.Threading.CancellationToken.None);
        }

        /// <inheritdoc />
        [global::System.Diagnostics.DebuggerStepThrough]
        public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.Services.ProxyDto>>> GetProxiesAsync()
        {
            // Parameterless GET returning a list of ProxyDto; its path is /api/v1/admin/proxies,
            // outside the /api/v1/admin/proxy/ prefix that most other read methods share.
            var ___settings = this._settings;

            // Build the relative URL
            var ___urlPath = "/api/v1/admin/proxies";
            // Resolved against Client using settings.UrlResolution.
            var ___uri = global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(this.Client, ___urlPath, ___settings.UrlResolution);

            // Create Request
            var ___request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, ___uri);
            // Interface-level options applied.
            global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(___request, ___settings, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.MethodName, "GetProxiesAsync");
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/proxies");
            if (___settings.CaptureMethodArguments)
            {
                // Empty argument array, attached only when capture is enabled.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object?[]>(___request, global::Refit.HttpRequestMessageOptions.MethodArguments, []);
            }

            // Return Task
            return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.Services.ProxyDto>>, global::System.Collections.Generic.List<global::SendMessageManagerFrontend.Services.ProxyDto>>(
                this.Client,
                ___request,
                ___settings,
                true,
                true,
                false,
                global::System.Threading.CancellationToken.None);
        }

        /// <inheritdoc />
        [global::System.Diagnostics.DebuggerStepThrough]
        public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.InstanceActiveMessageCountDto>> GetInstanceActiveMessageCountAsync(string instanceName)
        {
            // GET with a single route value, instanceName, placed into the path rather than the
            // query string.
            var ___settings = this._settings;

            // Build the relative URL
            var ___usesDefaultUrlFormatting = global::Refit.Implementation.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(___settings);
            // Offsets (29, 43) mark {instanceName} in the template:
            // '/api/v1/admin/proxy/instance/' is 29 characters and the 14-character placeholder
            // ends at 29 + 14 = 43. Any edit to the text before or inside the placeholder must
            // change these numbers with it. Both formatting modes use the span overload; in
            // default mode the string is passed as given, and otherwise FormatUrlParameter
            // converts it using GeneratedParameterAttributeProvider.Empty.
            // settings.AllowUnmatchedRouteParameters is passed through to the path builder.
            var ___urlPath = global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath(
                "/api/v1/admin/proxy/instance/{instanceName}/active-message-count",
                ___settings.AllowUnmatchedRouteParameters,
                new System.ReadOnlySpan<(System.ValueTuple<int,int> Location, string Value)>(
                    new (System.ValueTuple<int,int>, string)[]
                    {
                        (new(29, 43), ___usesDefaultUrlFormatting ? instanceName : global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(___settings, instanceName, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(string)))
                    }));
            // The substituted path is then resolved against Client like the fixed paths.
            var ___uri = global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(this.Client, ___urlPath, ___settings.UrlResolution);

            // Create Request
            var ___request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, ___uri);
            // Interface-level options applied.
            global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(___request, ___settings, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.MethodName, "GetInstanceActiveMessageCountAsync");
            // The stored template keeps the {instanceName} placeholder, not the substituted value.
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/proxy/instance/{instanceName}/active-message-count");
            if (___settings.CaptureMethodArguments)
            {
                // The single captured value is the instance name as passed in, before any
                // formatting.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object?[]>(___request, global::Refit.HttpRequestMessageOptions.MethodArguments, [instanceName]);
            }

            // Return Task
            return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.InstanceActiveMessageCountDto>, global::SendMessageManagerFrontend.Services.InstanceActiveMessageCountDto>(
                this.Client,
                ___request,
                ___settings,
                true,
                true,
                false,
                global::System.Threading.CancellationToken.None);
        }

        /// <inheritdoc />
        [global::System.Diagnostics.DebuggerStepThrough]
        public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.Dictionary<string, int>>> GetCountryAvailabilityAsync()
        {
            // Parameterless GET returning a Dictionary<string, int>; its path is under
            // /api/v1/admin/webshare, not the /api/v1/admin/proxy/webshare prefix used by the
            // list, stats, activity and plan methods.
            var ___settings = this._settings;

            // Build the relative URL
            var ___urlPath = "/api/v1/admin/webshare/country-availability";
            // Resolved against Client using settings.UrlResolution.
            var ___uri = global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(this.Client, ___urlPath, ___settings.UrlResolution);

            // Create Request
            var ___request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, ___uri);
            // Interface-level options applied.
            global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(___request, ___settings, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.MethodName, "GetCountryAvailabilityAsync");
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/webshare/country-availability");
            if (___settings.CaptureMethodArguments)
            {
                // Empty argument array, attached only when capture is enabled.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object?[]>(___request, global::Refit.HttpRequestMessageOptions.MethodArguments, []);
            }

            // Return Task
            return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::System.Collections.Generic.Dictionary<string, int>>, global::System.Collections.Generic.Dictionary<string, int>>(
                this.Client,
                ___request,
                ___settings,
                true,
                true,
                false,
                global::System.Threading.CancellationToken.None);
        }

        /// <inheritdoc />
        [global::System.Diagnostics.DebuggerStepThrough]
        public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WhatsAppStatusResponse>> GetSystemNotifierStatusAsync()
        {
            // Parameterless GET of the system-notifier status, deserialized as
            // WhatsAppStatusResponse.
            var ___settings = this._settings;

            // Build the relative URL
            var ___urlPath = "/api/v1/admin/system-notifier/status";
            // Resolved the same way as the other fixed paths.
            var ___uri = global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(this.Client, ___urlPath, ___settings.UrlResolution);

            // Create Request
            var ___request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, ___uri);
            // Interface-level options applied.
            global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(___request, ___settings, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.MethodName, "GetSystemNotifierStatusAsync");
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/system-notifier/status");
            if (___settings.CaptureMethodArguments)
            {
                // Empty argument array, attached only when capture is enabled.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object?[]>(___request, global::Refit.HttpRequestMessageOptions.MethodArguments, []);
            }

            // Return Task
            return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WhatsAppStatusResponse>, global::SendMessageManagerFrontend.Services.WhatsAppStatusResponse>(
                this.Client,
                ___request,
                ___settings,
                true,
                true,
                false,
                global::System.Threading.CancellationToken.None);
        }

        /// <inheritdoc />
        [global::System.Diagnostics.DebuggerStepThrough]
        public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<bool>> GetInviteOnlyAsync()
        {
            // Parameterless GET whose response body is read as a bool inside ApiResponse<bool>.
            var ___settings = this._settings;

            // Build the relative URL
            var ___urlPath = "/api/v1/admin/settings/invite-only";
            // Resolved the same way as the other fixed paths.
            var ___uri = global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(this.Client, ___urlPath, ___settings.UrlResolution);

            // Create Request
            var ___request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, ___uri);
            // Interface-level options applied.
            global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(___request, ___settings, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.MethodName, "GetInviteOnlyAsync");
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/settings/invite-only");
            if (___settings.CaptureMethodArguments)
            {
                // Empty argument array, attached only when capture is enabled.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object?[]>(___request, global::Refit.HttpRequestMessageOptions.MethodArguments, []);
            }

            // Return Task
            return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<bool>, bool>(
                this.Client,
                ___request,
                ___settings,
                true,
                true,
                false,
                global::System.Threading.CancellationToken.None);
        }

        /// <inheritdoc />
        [global::System.Diagnostics.DebuggerStepThrough]
        public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> DisconnectWhatsAppAsync(global::System.Guid userId)
        {
            // POST that acts on one user chosen by the userId route value; no content is set on
            // the request, so the path alone identifies the target, and the response is typed only
            // as ApiResponse<object>.
            var ___settings = this._settings;

            // Build the relative URL
            var ___usesDefaultUrlFormatting = global::Refit.Implementation.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(___settings);
            // Two path builders depending on formatting mode. In default mode the Guid goes to the
            // generic BuildRequestPath<Guid> with a null final argument, leaving conversion to
            // that method; otherwise FormatUrlParameter turns it into a string first and the span
            // overload is used. The (20, 28) location marks {userId}: '/api/v1/admin/users/' is 20
            // characters and the 8-character placeholder ends at 28.
            var ___urlPath = ___usesDefaultUrlFormatting
                ? global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>(
                    "/api/v1/admin/users/{userId}/disconnect-whatsapp",
                    ___settings.AllowUnmatchedRouteParameters,
                    new(20, 28),
                    userId,
                    null)
                : global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath(
                    "/api/v1/admin/users/{userId}/disconnect-whatsapp",
                    ___settings.AllowUnmatchedRouteParameters,
                    new System.ReadOnlySpan<(System.ValueTuple<int,int> Location, string Value)>(
                        new (System.ValueTuple<int,int>, string)[]
                        {
                            (new(20, 28), global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(___settings, userId, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))
                        }));
            // The substituted path is resolved against Client using settings.UrlResolution.
            var ___uri = global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(this.Client, ___urlPath, ___settings.UrlResolution);

            // Create Request
            var ___request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, ___uri);
            // Interface-level options applied.
            global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(___request, ___settings, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.MethodName, "DisconnectWhatsAppAsync");
            // The stored template keeps {userId} unexpanded.
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/users/{userId}/disconnect-whatsapp");
            if (___settings.CaptureMethodArguments)
            {
                // Captures the Guid boxed as an object, not its formatted string form.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object?[]>(___request, global::Refit.HttpRequestMessageOptions.MethodArguments, [userId]);
            }

            // Return Task
            return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(
                this.Client,
                ___request,
                ___settings,
                true,
                true,
                false,
                global::System.Threading.CancellationToken.None);
        }

        /// <inheritdoc />
        [global::System.Diagnostics.DebuggerStepThrough]
        public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> LogoutUserAsync(global::System.Guid userId)
        {
            // POST to the logout route for the given user; like the other user actions it sends no
            // body.
            var ___settings = this._settings;

            // Build the relative URL
            var ___usesDefaultUrlFormatting = global::Refit.Implementation.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(___settings);
            // Same offsets (20, 28) as DisconnectWhatsAppAsync, since the placeholder sits after
            // the same '/api/v1/admin/users/' prefix; the '/logout' suffix does not affect them.
            var ___urlPath = ___usesDefaultUrlFormatting
                ? global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>(
                    "/api/v1/admin/users/{userId}/logout",
                    ___settings.AllowUnmatchedRouteParameters,
                    new(20, 28),
                    userId,
                    null)
                : global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath(
                    "/api/v1/admin/users/{userId}/logout",
                    ___settings.AllowUnmatchedRouteParameters,
                    new System.ReadOnlySpan<(System.ValueTuple<int,int> Location, string Value)>(
                        new (System.ValueTuple<int,int>, string)[]
                        {
                            (new(20, 28), global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(___settings, userId, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))
                        }));
            // The substituted path is resolved against Client.
            var ___uri = global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(this.Client, ___urlPath, ___settings.UrlResolution);

            // Create Request
            var ___request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, ___uri);
            // Interface-level options applied.
            global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(___request, ___settings, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.MethodName, "LogoutUserAsync");
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/users/{userId}/logout");
            if (___settings.CaptureMethodArguments)
            {
                // Captures the Guid boxed as an object.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object?[]>(___request, global::Refit.HttpRequestMessageOptions.MethodArguments, [userId]);
            }

            // Return Task
            return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(
                this.Client,
                ___request,
                ___settings,
                true,
                true,
                false,
                global::System.Threading.CancellationToken.None);
        }

        /// <inheritdoc />
        [global::System.Diagnostics.DebuggerStepThrough]
        public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> BanUserAsync(global::System.Guid userId)
        {
            // POST to the ban route for the given user, with no request body.
            var ___settings = this._settings;

            // Build the relative URL
            var ___usesDefaultUrlFormatting = global::Refit.Implementation.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(___settings);
            // Location (20, 28) again covers the 8-character {userId} placeholder; if the prefix
            // before it changes length, both numbers shift by the same amount.
            var ___urlPath = ___usesDefaultUrlFormatting
                ? global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>(
                    "/api/v1/admin/users/{userId}/ban",
                    ___settings.AllowUnmatchedRouteParameters,
                    new(20, 28),
                    userId,
                    null)
                : global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath(
                    "/api/v1/admin/users/{userId}/ban",
                    ___settings.AllowUnmatchedRouteParameters,
                    new System.ReadOnlySpan<(System.ValueTuple<int,int> Location, string Value)>(
                        new (System.ValueTuple<int,int>, string)[]
                        {
                            (new(20, 28), global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(___settings, userId, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))
                        }));
            // The substituted path is resolved against Client.
            var ___uri = global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(this.Client, ___urlPath, ___settings.UrlResolution);

            // Create Request
            var ___request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, ___uri);
            // Interface-level options applied.
            global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(___request, ___settings, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.MethodName, "BanUserAsync");
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/users/{userId}/ban");
            if (___settings.CaptureMethodArguments)
            {
                // Captures the Guid boxed as an object.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object?[]>(___request, global::Refit.HttpRequestMessageOptions.MethodArguments, [userId]);
            }

            // Return Task
            return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(
                this.Client,
                ___request,
                ___settings,
                true,
                true,
                false,
                global::System.Threading.CancellationToken.None);
        }

        /// <inheritdoc />
        [global::System.Diagnostics.DebuggerStepThrough]
        public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> UnbanUserAsync(global::System.Guid userId)
        {
            // POST to the unban route for the given user, with no request body.
            var ___settings = this._settings;

            // Build the relative URL
            var ___usesDefaultUrlFormatting = global::Refit.Implementation.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(___settings);
            // Same two-branch construction and the same (20, 28) placeholder location as the other
            // user actions; only the suffix after {userId} differs.
            var ___urlPath = ___usesDefaultUrlFormatting
                ? global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>(
                    "/api/v1/admin/users/{userId}/unban",
                    ___settings.AllowUnmatchedRouteParameters,
                    new(20, 28),
                    userId,
                    null)
                : global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath(
                    "/api/v1/admin/users/{userId}/unban",
                    ___settings.AllowUnmatchedRouteParameters,
                    new System.ReadOnlySpan<(System.ValueTuple<int,int> Location, string Value)>(
                        new (System.ValueTuple<int,int>, string)[]
                        {
                            (new(20, 28), global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(___settings, userId, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))
                        }));
            // The substituted path is resolved against Client.
            var ___uri = global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(this.Client, ___urlPath, ___settings.UrlResolution);

            // Create Request
            var ___request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, ___uri);
            // Interface-level options applied.
            global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(___request, ___settings, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.MethodName, "UnbanUserAsync");
            global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(___request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/users/{userId}/unban");
            if (___settings.CaptureMethodArguments)
            {
                // Captures the Guid boxed as an object.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object?[]>(___request, global::Refit.HttpRequestMessageOptions.MethodArguments, [userId]);
            }

            // Return Task
            return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(
                this.Client,
                ___request,
                ___settings,
                true,
                true,
                false,
                global::System.Threading.CancellationToken.None);
        }
    }
    }
}
#pragma warning restore
#nullable restore
