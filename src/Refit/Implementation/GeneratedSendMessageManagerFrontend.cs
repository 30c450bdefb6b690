/*
 * Calls the dashboard endpoints under /api/v1/dashboards. The client class keeps the HttpClient
 * and RefitSettings it receives at construction. Each method builds a request, fills any route
 * placeholders with Guid values, tags the request with the configured options, the method name and
 * the route template, and sends it through GeneratedRequestRunner.SendAsync. None of these methods
 * sends a request body. The deletes read an object body, and the reads return either a summary
 * list or a single DashboardDto.
 */
namespace Refit.Implementation
{
    internal static partial class GeneratedSendMessageManagerFrontend
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("InterfaceStubGeneratorV2", "16.0.0.0")]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::RefitInternalGenerated.SendMessageManagerFrontend.PreserveAttribute]
        [global::System.Reflection.Obfuscation(Exclude = true)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private sealed partial class SendMessageManagerFrontendServicesIDashboardApi : global::SendMessageManagerFrontend.Services.IDashboardApi
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }

            /// <summary>
            /// Assigned only by the constructor that takes an IRequestBuilder; the settings-based
            /// constructor leaves it null.
            /// </summary>
            readonly global::Refit.IRequestBuilder _requestBuilder;
            /// <summary>
            /// Read at the start of every method. Each of the two constructors sets it, either from
            /// the builder's Settings or directly from the caller.
            /// </summary>
            readonly global::Refit.RefitSettings _settings;

            /// <inheritdoc />
            public SendMessageManagerFrontendServicesIDashboardApi(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                Client = client;
                _requestBuilder = requestBuilder;
                // The settings come from the builder, so this client uses whatever settings that
                // builder holds at construction time.
                _settings = requestBuilder.Settings;
            }

            /// <inheritdoc />
            public SendMessageManagerFrontendServicesIDashboardApi(global::System.Net.Http.HttpClient client, global::Refit.RefitSettings settings)
            {
                Client = client;
                // Here the settings are supplied directly, with no request builder involved.
                _settings = settings;
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> DeleteDashboardAsync(global::System.Guid id)
            {
                // Takes a single settings reference that every step of this call uses.
                var ____settingsLocal = _settings;
                var ____usesDefaultUrlFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settingsLocal);
                // "/api/v1/dashboards/" is 19 characters long, so {id} takes indices 19 to 22 and
                // the pair is (19, 23). Any change to the template text requires recounting it.
                var ____requestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Delete, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client,
                ____usesDefaultUrlFormatting
                ? global::Refit.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/dashboards/{id}",
                ____settingsLocal.AllowUnmatchedRouteParameters, (19, 23), id, null)
                : global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/dashboards/{id}",
                ____settingsLocal.AllowUnmatchedRouteParameters,
                ((19, 23),
                global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settingsLocal, id, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settingsLocal.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____requestMessage, ____settingsLocal, typeof(global::SendMessageManagerFrontend.Services.IDashboardApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "DeleteDashboardAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/dashboards/{id}");
                if (____settingsLocal.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty<object[]>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { id });
                }
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ____requestMessage, ____settingsLocal, true, true, false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> DeleteWidgetAsync(global::System.Guid dashboardId, global::System.Guid widgetId)
            {
                var ____settingsLocal = _settings;
                var ____usesDefaultUrlFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settingsLocal);
                // Two placeholders are filled through BuildRequestPath, each with its own span and
                // its own formatting choice. With default formatting, each Guid is rendered by
                // FormatInvariant; otherwise it is rendered by FormatUrlParameter using these
                // settings. {dashboardId} is 13 characters long, starting at 19 and ending at 32.
                // "/widgets/" adds 9, so {widgetId} runs from 41 to 51. The pairs are listed in
                // template order.
                var ____requestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Delete, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/dashboards/{dashboardId}/widgets/{widgetId}",
                ____settingsLocal.AllowUnmatchedRouteParameters,
                (
                (19, 32),
                ____usesDefaultUrlFormatting
                ? global::Refit.GeneratedRequestRunner.FormatInvariant(dashboardId, default)
                : global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settingsLocal, dashboardId, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid))),
                (
                (41, 51),
                ____usesDefaultUrlFormatting
                ? global::Refit.GeneratedRequestRunner.FormatInvariant(widgetId, default)
                : global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settingsLocal, widgetId, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settingsLocal.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____requestMessage, ____settingsLocal, typeof(global::SendMessageManagerFrontend.Services.IDashboardApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "DeleteWidgetAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/dashboards/{dashboardId}/widgets/{widgetId}");
                if (____settingsLocal.CaptureMethodArguments)
                {
                    // Captures both ids in parameter order, dashboardId first.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty<object[]>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { dashboardId, widgetId });
                }
                // No body and no cancellation token are used; the response body is typed as
                // object.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ____requestMessage, ____settingsLocal, true, true, false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.DashboardSummaryDto>>> GetDashboardsAsync()
            {
                var ____settingsLocal = _settings;
                // This route has no placeholder, so the template text is passed as the path
                // unchanged.
                var ____requestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/dashboards", ____settingsLocal.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____requestMessage, ____settingsLocal, typeof(global::SendMessageManagerFrontend.Services.IDashboardApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "GetDashboardsAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/dashboards");
                if (____settingsLocal.CaptureMethodArguments)
                {
                    // Passes an empty array for this parameterless call; it is still added
                    // whenever capture is on.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty<object[]>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] {  });
                }
                // Returns the summary list type, which differs from the full DashboardDto that
                // GetDashboardAsync reads.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.DashboardSummaryDto>>, global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.DashboardSummaryDto>>(Client, ____requestMessage, ____settingsLocal, true, true, false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.DashboardDto>> GetDashboardAsync(global::System.Guid id)
            {
                var ____settingsLocal = _settings;
                var ____usesDefaultUrlFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settingsLocal);
                // Uses the same template and span (19, 23) as DeleteDashboardAsync; only the HTTP
                // verb and the response type differ.
                var ____requestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client,
                ____usesDefaultUrlFormatting
                ? global::Refit.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/dashboards/{id}",
                ____settingsLocal.AllowUnmatchedRouteParameters, (19, 23), id, null)
                : global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/dashboards/{id}",
                ____settingsLocal.AllowUnmatchedRouteParameters,
                ((19, 23),
                global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settingsLocal, id, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settingsLocal.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____requestMessage, ____settingsLocal, typeof(global::SendMessageManagerFrontend.Services.IDashboardApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "GetDashboardAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/dashboards/{id}");
                if (____settingsLocal.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty<object[]>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { id });
                }
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.DashboardDto>, global::SendMessageManagerFrontend.DTOs.DashboardDto>(Client, ____requestMessage, ____settingsLocal, true, true, false, global::System.Threading.CancellationToken.None);
            }
        }
    }
}
