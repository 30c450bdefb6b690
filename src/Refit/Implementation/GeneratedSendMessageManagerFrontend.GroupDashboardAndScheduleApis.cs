/*
 * Implements three HTTP API interfaces (dashboards, groups and schedules) by turning each method
 * call into one HttpRequestMessage sent through the instance's HttpClient. Every method follows
 * the same order. It reads the settings once and expands the route template or query string into a
 * relative URI. Where the method takes a DTO, it attaches a serialized body. It then stamps the
 * request with configured options, the method name and the raw path template, optionally records
 * the call's arguments, and hands the request to GeneratedRequestRunner.SendAsync. Route and query
 * values are formatted one of two ways, chosen per call by UsesDefaultUrlParameterFormatting. Each
 * instance keeps its client and settings from construction, and every method returns an
 * ApiResponse task.
 */
namespace Refit.Implementation {
    internal static partial class GeneratedSendMessageManagerFrontend
    {
        /// <inheritdoc />
        sealed partial class SendMessageManagerFrontendServicesIDashboardApi : global::SendMessageManagerFrontend.Services.IDashboardApi
        {
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.DashboardPresetDto>>> GetPresetsAsync()
            {
                // The settings reference is read once into a local, and every later step of this
                // call (URL resolution, option stamping, argument capture and sending) uses that
                // same local.
                var ____settings = _settings;
                // GET with a fixed path. There are no route placeholders, so the template goes
                // straight to BuildRelativeUri together with the client and the configured
                // UrlResolution mode.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/dashboards/presets", ____settings.UrlResolution));
                // Attaches the options configured in the settings, passing IDashboardApi as the
                // interface type the request belongs to.
                global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IDashboardApi));
                // Records the interface method name in the request's options, where handlers in
                // the client's pipeline can read which call produced the request.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.MethodName, "GetPresetsAsync");
                // Records the path template itself; for this method it equals the final path,
                // since nothing is substituted.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/dashboards/presets");
                // Argument capture is switched on through the settings; when it is off, no
                // argument array is attached to the request.
                if (____settings.CaptureMethodArguments)
                {
                    // With no parameters, the captured list is the shared empty array rather than
                    // a new one.
                    global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object[]>(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, global::System.Array.Empty<object>());
                }
                // Sends the request and returns the task without awaiting it. The first type
                // argument is the ApiResponse wrapper handed back; the second is the content type
                // read from the reply body. buffered is false here, as in every method without a
                // request body; methods with a body pass settings.Buffered instead. The token is
                // CancellationToken.None, because the signature offers no way to pass one.
                return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.DashboardPresetDto>>, global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.DashboardPresetDto>>(Client, ____request, ____settings, controllerRequestsAreAlwaysMultipart: true, isApiResponse: true, buffered: false, cancellationToken: global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.DashboardDto>> CreateDashboardAsync(global::SendMessageManagerFrontend.DTOs.CreateDashboardRequest request)
            {
                var ____settings = _settings;
                // POST to the collection path; the new dashboard's data travels in the body built
                // next.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/dashboards", ____settings.UrlResolution));
                // Serializes the DTO with the default body serialization method. The last argument
                // is the inverse of settings.Buffered, while SendAsync below receives
                // settings.Buffered itself, so both flags come from the same setting, seen from
                // opposite sides.
                ____request.Content = global::Refit.Implementation.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.DTOs.CreateDashboardRequest>(____settings, request, global::Refit.BodySerializationMethod.Default, !____settings.Buffered);
                // Runs the content through CompressBodyContent with RequestCompression.None and
                // replaces Content with whatever it returns. This step must follow body creation,
                // because it takes the existing content as its input.
                ____request.Content = global::Refit.Implementation.GeneratedRequestRunner.CompressBodyContent(____request.Content, ____settings, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                // Options are attached after the body is in place, tagged with the IDashboardApi
                // type like the other dashboard calls.
                global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IDashboardApi));
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.MethodName, "CreateDashboardAsync");
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/dashboards");
                if (____settings.CaptureMethodArguments)
                {
                    // The captured array holds the same request object that was serialized above,
                    // not its serialized text.
                    global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object[]>(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, [request]);
                }
                // buffered mirrors settings.Buffered, the opposite of the flag handed to
                // CreateBodyContent.
                return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.DashboardDto>, global::SendMessageManagerFrontend.DTOs.DashboardDto>(Client, ____request, ____settings, controllerRequestsAreAlwaysMultipart: true, isApiResponse: true, buffered: ____settings.Buffered, cancellationToken: global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.WidgetDto>> CreateWidgetAsync(global::System.Guid dashboardId, global::SendMessageManagerFrontend.DTOs.CreateWidgetRequest request)
            {
                var ____settings = _settings;
                // The route has one placeholder. Under default formatting, the Guid goes to the
                // generic BuildRequestPath<Guid> overload with a null format. Otherwise
                // FormatUrlParameter turns it into text first, using an empty attribute provider.
                // (19, 32) is the span of {dashboardId} in the template: '/api/v1/dashboards/' is
                // 19 characters, so '{' sits at index 19, and the 13-character placeholder ends
                // before index 32.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(Client, global::Refit.Implementation.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings) ? global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/dashboards/{dashboardId}/widgets", ____settings.AllowUnmatchedRouteParameters, (19, 32), dashboardId, null) : global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath("/api/v1/dashboards/{dashboardId}/widgets", ____settings.AllowUnmatchedRouteParameters, ((19, 32), global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(____settings, dashboardId, global::Refit.Implementation.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settings.UrlResolution));
                // The body is built after the URI and only from the second parameter; dashboardId
                // reaches the request through the path alone.
                ____request.Content = global::Refit.Implementation.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.DTOs.CreateWidgetRequest>(____settings, request, global::Refit.BodySerializationMethod.Default, !____settings.Buffered);
                ____request.Content = global::Refit.Implementation.GeneratedRequestRunner.CompressBodyContent(____request.Content, ____settings, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IDashboardApi));
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.MethodName, "CreateWidgetAsync");
                // The stored template keeps {dashboardId} unexpanded, so every call records the
                // same template whatever id is passed.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/dashboards/{dashboardId}/widgets");
                if (____settings.CaptureMethodArguments)
                {
                    // Arguments are captured in declaration order: the route id first, then the
                    // body DTO.
                    global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object[]>(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, [dashboardId, request]);
                }
                // The reply content is read as a WidgetDto.
                return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.WidgetDto>, global::SendMessageManagerFrontend.DTOs.WidgetDto>(Client, ____request, ____settings, controllerRequestsAreAlwaysMultipart: true, isApiResponse: true, buffered: ____settings.Buffered, cancellationToken: global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.WidgetDataResult>> GetWidgetDataAsync(global::System.Guid dashboardId, global::System.Guid widgetId)
            {
                var ____settings = _settings;
                // The formatting choice is evaluated once and reused for both route values, so
                // dashboardId and widgetId are always formatted the same way within a call.
                var ____usesDefaultFormatting = global::Refit.Implementation.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings);
                // POST without any body; only the two route values are sent. Both go through the
                // non-generic BuildRequestPath, which takes each span paired with its
                // already-formatted text. The second span (41, 51) follows from the template:
                // {dashboardId} ends at 32, '/widgets/' takes 9 characters so {widgetId} starts at
                // 41, and its 10 characters end before 51. Default formatting uses FormatInvariant
                // with a null format string.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(Client, global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath("/api/v1/dashboards/{dashboardId}/widgets/{widgetId}/data", ____settings.AllowUnmatchedRouteParameters, ((19, 32), ____usesDefaultFormatting ? global::Refit.Implementation.GeneratedRequestRunner.FormatInvariant(dashboardId, ((string)(null))) : global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(____settings, dashboardId, global::Refit.Implementation.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid))), ((41, 51), ____usesDefaultFormatting ? global::Refit.Implementation.GeneratedRequestRunner.FormatInvariant(widgetId, ((string)(null))) : global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(____settings, widgetId, global::Refit.Implementation.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settings.UrlResolution));
                global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IDashboardApi));
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.MethodName, "GetWidgetDataAsync");
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/dashboards/{dashboardId}/widgets/{widgetId}/data");
                if (____settings.CaptureMethodArguments)
                {
                    // Only the two ids are captured, since this method has no body parameter.
                    global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object[]>(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, [dashboardId, widgetId]);
                }
                // The reply content is read as a WidgetDataResult.
                return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.WidgetDataResult>, global::SendMessageManagerFrontend.DTOs.WidgetDataResult>(Client, ____request, ____settings, controllerRequestsAreAlwaysMultipart: true, isApiResponse: true, buffered: false, cancellationToken: global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.DashboardDto>> UpdateDashboardAsync(global::System.Guid id, global::SendMessageManagerFrontend.DTOs.CreateDashboardRequest request)
            {
                var ____settings = _settings;
                // PUT to the dashboard's own path. id fills {id}, whose span (19, 23) covers the
                // four characters '{id}' after the 19-character prefix. The body reuses the
                // CreateDashboardRequest type that CreateDashboardAsync sends.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Put, global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(Client, global::Refit.Implementation.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings) ? global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/dashboards/{id}", ____settings.AllowUnmatchedRouteParameters, (19, 23), id, null) : global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath("/api/v1/dashboards/{id}", ____settings.AllowUnmatchedRouteParameters, ((19, 23), global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(____settings, id, global::Refit.Implementation.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settings.UrlResolution));
                // Serialization and the Buffered inversion match CreateDashboardAsync, so a change
                // to one should be checked against the other.
                ____request.Content = global::Refit.Implementation.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.DTOs.CreateDashboardRequest>(____settings, request, global::Refit.BodySerializationMethod.Default, !____settings.Buffered);
                ____request.Content = global::Refit.Implementation.GeneratedRequestRunner.CompressBodyContent(____request.Content, ____settings, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IDashboardApi));
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.MethodName, "UpdateDashboardAsync");
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/dashboards/{id}");
                if (____settings.CaptureMethodArguments)
                {
                    // Captures id before the body, following parameter order.
                    global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object[]>(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, [id, request]);
                }
                return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.DashboardDto>, global::SendMessageManagerFrontend.DTOs.DashboardDto>(Client, ____request, ____settings, controllerRequestsAreAlwaysMultipart: true, isApiResponse: true, buffered: ____settings.Buffered, cancellationToken: global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.WidgetDto>> UpdateWidgetAsync(global::System.Guid dashboardId, global::System.Guid widgetId, global::SendMessageManagerFrontend.DTOs.CreateWidgetRequest request)
            {
                var ____settings = _settings;
                // As in GetWidgetDataAsync, the formatting choice is made once for both ids.
                var ____usesDefaultFormatting = global::Refit.Implementation.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings);
                // Uses the same spans, (19, 32) and (41, 51), as GetWidgetDataAsync, because both
                // templates share the text up to the end of {widgetId}; this template simply ends
                // there instead of continuing with '/data'. Editing that shared prefix in either
                // template moves both spans.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Put, global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(Client, global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath("/api/v1/dashboards/{dashboardId}/widgets/{widgetId}", ____settings.AllowUnmatchedRouteParameters, ((19, 32), ____usesDefaultFormatting ? global::Refit.Implementation.GeneratedRequestRunner.FormatInvariant(dashboardId, ((string)(null))) : global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(____settings, dashboardId, global::Refit.Implementation.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid))), ((41, 51), ____usesDefaultFormatting ? global::Refit.Implementation.GeneratedRequestRunner.FormatInvariant(widgetId, ((string)(null))) : global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(____settings, widgetId, global::Refit.Implementation.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settings.UrlResolution));
                // The body uses CreateWidgetRequest, the same DTO type that CreateWidgetAsync
                // posts.
                ____request.Content = global::Refit.Implementation.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.DTOs.CreateWidgetRequest>(____settings, request, global::Refit.BodySerializationMethod.Default, !____settings.Buffered);
                ____request.Content = global::Refit.Implementation.GeneratedRequestRunner.CompressBodyContent(____request.Content, ____settings, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IDashboardApi));
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.MethodName, "UpdateWidgetAsync");
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/dashboards/{dashboardId}/widgets/{widgetId}");
                if (____settings.CaptureMethodArguments)
                {
                    // Three captured values: both route ids, then the body.
                    global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object[]>(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, [dashboardId, widgetId, request]);
                }
                return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.WidgetDto>, global::SendMessageManagerFrontend.DTOs.WidgetDto>(Client, ____request, ____settings, controllerRequestsAreAlwaysMultipart: true, isApiResponse: true, buffered: ____settings.Buffered, cancellationToken: global::System.Threading.CancellationToken.None);
            }

        }

        /// <inheritdoc />
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("InterfaceStubGeneratorV2", "16.0.0.0")]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::RefitInternalGenerated.SendMessageManagerFrontend.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        sealed class SendMessageManagerFrontendServicesIGroupApi : global::SendMessageManagerFrontend.Services.IGroupApi
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }

            /// <summary>
            /// Attribute provider for the page parameter, created once per type and holding one
            /// QueryAttribute instance. It reaches FormatUrlParameter only when non-default
            /// formatting is active, so a custom formatter can see that page is a query value.
            /// </summary>
            static readonly global::System.Reflection.ICustomAttributeProvider ______pageAttributeProvider
                = new global::Refit.Implementation.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), [new global::Refit.QueryAttribute()]);

            /// <summary>
            /// A separate provider for pageSize with identical contents; each query parameter gets
            /// its own instance.
            /// </summary>
            static readonly global::System.Reflection.ICustomAttributeProvider ______pageSizeAttributeProvider
                = new global::Refit.Implementation.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), [new global::Refit.QueryAttribute()]);

            /// <summary>
            /// Set only by the constructor that takes an IRequestBuilder; the settings-only
            /// constructor leaves it null.
            /// </summary>
            readonly global::Refit.IRequestBuilder _requestBuilder;

            /// <summary>
            /// The settings every call reads. The field is readonly, so the reference is fixed for
            /// the instance's lifetime.
            /// </summary>
            readonly global::Refit.RefitSettings _settings;

            /// <summary>
            /// Takes its settings from the request builder rather than receiving them directly.
            /// </summary>
            public SendMessageManagerFrontendServicesIGroupApi(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                Client = client;
                _requestBuilder = requestBuilder;
                // Settings are read from the builder once, here; later calls use this stored
                // reference and do not ask requestBuilder.Settings again.
                _settings = requestBuilder.Settings;
            }

            /// <summary>
            /// Builds the instance from settings alone, without a request builder.
            /// </summary>
            public SendMessageManagerFrontendServicesIGroupApi(global::System.Net.Http.HttpClient client, global::Refit.RefitSettings settings)
            {
                Client = client;
                _settings = settings;
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> DeleteGroupAsync(global::System.Guid id)
            {
                var ____settings = _settings;
                // DELETE of one group. '/api/v1/groups/' is 15 characters, so '{id}' spans (15,
                // 19).
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Delete, global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(Client, global::Refit.Implementation.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings) ? global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/groups/{id}", ____settings.AllowUnmatchedRouteParameters, (15, 19), id, null) : global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath("/api/v1/groups/{id}", ____settings.AllowUnmatchedRouteParameters, ((15, 19), global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(____settings, id, global::Refit.Implementation.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settings.UrlResolution));
                global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IGroupApi));
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.MethodName, "DeleteGroupAsync");
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/groups/{id}");
                if (____settings.CaptureMethodArguments)
                {
                    global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object[]>(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, [id]);
                }
                // The result type is ApiResponse<object>, so any reply body is read as a plain
                // object.
                return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ____request, ____settings, controllerRequestsAreAlwaysMultipart: true, isApiResponse: true, buffered: false, cancellationToken: global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.PagedResultDto<global::SendMessageManagerFrontend.DTOs.WhatsAppGroupDto>>> GetGroupsAsync(int page, int pageSize)
            {
                var ____settings = _settings;
                // Starts a query builder on the bare path. page and pageSize are appended as query
                // keys, not route values, so the path template has no placeholders.
                var ____uriBuilder = new global::Refit.Implementation.GeneratedQueryStringBuilder("/api/v1/groups", false);
                // The formatting check runs separately for each key; both checks read the same
                // settings local, so they agree.
                if (global::Refit.Implementation.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings))
                {
                    // Default formatting hands the raw int to the builder with a null format.
                    ____uriBuilder.AddFormattedPreEscapedKey("page", page, null, ((bool)(false)));
                }
                else
                {
                    // Custom formatting turns page into text through FormatUrlParameter with the
                    // page attribute provider, then adds that text under the key 'page'.
                    ____uriBuilder.AddPreEscapedKey("page", global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(____settings, page, ______pageAttributeProvider, typeof(int)), ((bool)(false)));
                }
                if (global::Refit.Implementation.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings))
                {
                    // pageSize is added second, so with page 2 and pageSize 50, the keys appear in
                    // the order page, then pageSize.
                    ____uriBuilder.AddFormattedPreEscapedKey("pageSize", pageSize, null, ((bool)(false)));
                }
                else
                {
                    // Mirrors the page branch, using the pageSize attribute provider.
                    ____uriBuilder.AddPreEscapedKey("pageSize", global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(____settings, pageSize, ______pageSizeAttributeProvider, typeof(int)), ((bool)(false)));
                }
                // The URI comes from the builder only after both keys have been added.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(Client, ____uriBuilder.Build(), ____settings.UrlResolution));
                global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IGroupApi));
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.MethodName, "GetGroupsAsync");
                // The stored template is the bare path, without the query string.
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/groups");
                if (____settings.CaptureMethodArguments)
                {
                    // Both ints are boxed into the captured array in parameter order.
                    global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object[]>(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, [page, pageSize]);
                }
                // Content is read as a paged result of group DTOs.
                return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.PagedResultDto<global::SendMessageManagerFrontend.DTOs.WhatsAppGroupDto>>, global::SendMessageManagerFrontend.DTOs.PagedResultDto<global::SendMessageManagerFrontend.DTOs.WhatsAppGroupDto>>(Client, ____request, ____settings, controllerRequestsAreAlwaysMultipart: true, isApiResponse: true, buffered: false, cancellationToken: global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.Services.GroupParticipantDto>>> GetParticipantsAsync(global::System.Guid id)
            {
                var ____settings = _settings;
                // Same (15, 19) span as DeleteGroupAsync: both templates begin
                // '/api/v1/groups/{id}', and the trailing '/participants' does not move the
                // placeholder.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(Client, global::Refit.Implementation.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings) ? global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/groups/{id}/participants", ____settings.AllowUnmatchedRouteParameters, (15, 19), id, null) : global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath("/api/v1/groups/{id}/participants", ____settings.AllowUnmatchedRouteParameters, ((15, 19), global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(____settings, id, global::Refit.Implementation.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settings.UrlResolution));
                global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IGroupApi));
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.MethodName, "GetParticipantsAsync");
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/groups/{id}/participants");
                if (____settings.CaptureMethodArguments)
                {
                    global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object[]>(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, [id]);
                }
                return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.Services.GroupParticipantDto>>, global::System.Collections.Generic.List<global::SendMessageManagerFrontend.Services.GroupParticipantDto>>(Client, ____request, ____settings, controllerRequestsAreAlwaysMultipart: true, isApiResponse: true, buffered: false, cancellationToken: global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.SyncGroupsResult>> SyncGroupsAsync()
            {
                var ____settings = _settings;
                // POST with no body and no parameters, to a fixed path.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/groups/sync", ____settings.UrlResolution));
                global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IGroupApi));
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.MethodName, "SyncGroupsAsync");
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/groups/sync");
                if (____settings.CaptureMethodArguments)
                {
                    // No parameters, so the shared empty array is captured.
                    global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object[]>(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, global::System.Array.Empty<object>());
                }
                // Content is read as a SyncGroupsResult.
                return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.SyncGroupsResult>, global::SendMessageManagerFrontend.Services.SyncGroupsResult>(Client, ____request, ____settings, controllerRequestsAreAlwaysMultipart: true, isApiResponse: true, buffered: false, cancellationToken: global::System.Threading.CancellationToken.None);
            }

        }

        /// <inheritdoc />
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("InterfaceStubGeneratorV2", "16.0.0.0")]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::RefitInternalGenerated.SendMessageManagerFrontend.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        sealed partial class SendMessageManagerFrontendServicesIScheduleApi : global::SendMessageManagerFrontend.Services.IScheduleApi
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }

            /// <summary>
            /// Set only by the builder-based constructor; it stays null when the instance is built
            /// from settings.
            /// </summary>
            readonly global::Refit.IRequestBuilder _requestBuilder;

            /// <summary>
            /// The settings every schedule call reads, fixed once construction ends.
            /// </summary>
            readonly global::Refit.RefitSettings _settings;

            /// <summary>
            /// Same construction pattern as the group API class: settings come from the builder at
            /// construction time.
            /// </summary>
            public SendMessageManagerFrontendServicesIScheduleApi(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                Client = client;
                _requestBuilder = requestBuilder;
                _settings = requestBuilder.Settings;
            }

            /// <summary>
            /// Settings-only constructor; _requestBuilder stays null.
            /// </summary>
            public SendMessageManagerFrontendServicesIScheduleApi(global::System.Net.Http.HttpClient client, global::Refit.RefitSettings settings)
            {
                Client = client;
                _settings = settings;
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> DeleteScheduleAsync(global::System.Guid id)
            {
                var ____settings = _settings;
                // '/api/v1/schedules/' is 18 characters, so '{id}' spans (18, 22).
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Delete, global::Refit.Implementation.GeneratedRequestRunner.BuildRelativeUri(Client, global::Refit.Implementation.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings) ? global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/schedules/{id}", ____settings.AllowUnmatchedRouteParameters, (18, 22), id, null) : global::Refit.Implementation.GeneratedRequestRunner.BuildRequestPath("/api/v1/schedules/{id}", ____settings.AllowUnmatchedRouteParameters, ((18, 22), global::Refit.Implementation.GeneratedRequestRunner.FormatUrlParameter(____settings, id, global::Refit.Implementation.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settings.UrlResolution));
                global::Refit.Implementation.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IScheduleApi));
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.MethodName, "DeleteScheduleAsync");
                global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<string>(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/schedules/{id}");
                if (____settings.CaptureMethodArguments)
                {
                    global::Refit.Implementation.GeneratedRequestRunner.AddRequestProperty<object[]>(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, [id]);
                }
                // Like DeleteGroupAsync, the reply content is typed as object and buffered is
                // false.
                return global::Refit.Implementation.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ____request, ____settings, controllerRequestsAreAlwaysMultipart: true, isApiResponse: true, buffered: false, cancellationToken: global::System.Threading.CancellationToken.None);
            }

        }
    }
}
