/*
 * Implements the appointment and attachment HTTP API interfaces on top of an HttpClient and a
 * RefitSettings object. Every method follows one sequence. It builds a relative URI from a fixed
 * path, filling in an {id} route value or appending query keys, and creates the
 * HttpRequestMessage. Where there is a body, it serializes the argument and then passes the
 * content through compression. It adds configured options and request properties, then hands the
 * request to SendAsync and returns that task unawaited. Per instance, the methods share Client and
 * _settings; static attribute providers serve the query parameters on the custom-formatting path.
 */
namespace Refit.Implementation {
    /// <inheritdoc />
    internal static partial class GeneratedSendMessageManagerFrontend {
        private sealed partial class SendMessageManagerFrontendServicesIAppointmentApi : global::SendMessageManagerFrontend.Services.IAppointmentApi
        {
            /// <inheritdoc />
            ///<remarks>
            /// <para>Path: /api/v1/appointments/providers/{id}</para>
            /// <para>Method: DELETE</para>
            /// </remarks>
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> DeleteServiceProviderAsync(global::System.Guid id)
    {
        // Reads the settings field once into a local, so every later step of this call (formatting
        // check, path building, options and sending) works from the same settings object.
        global::Refit.RefitSettings ______refitSettings = _settings;
        // Chooses between two ways of turning id into path text. When this returns true, the typed
        // BuildRequestPath overload takes the Guid directly; otherwise FormatUrlParameter produces
        // the string using the settings' formatter.
        bool ______usesDefaultFormatting = global::RefitInternalGenerated.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(______refitSettings);
        // The pair (31, 35) is the zero-based start and end-exclusive index of "{id}" in the
        // template: "/api/v1/appointments/providers/" is 31 characters and "{id}" adds 4. Editing
        // the template text therefore means moving these numbers too. Both branches pass
        // AllowUnmatchedRouteParameters, and the filled path is then combined with Client under
        // the UrlResolution setting.
        var ______request = new global::System.Net.Http.HttpRequestMessage(
            global::System.Net.Http.HttpMethod.Delete,
            global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(
                Client,
                ______usesDefaultFormatting
                    ? global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/appointments/providers/{id}", ______refitSettings.AllowUnmatchedRouteParameters, (31, 35), id, default)
                    : global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath("/api/v1/appointments/providers/{id}", ______refitSettings.AllowUnmatchedRouteParameters, [((31, 35), global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(______refitSettings, id, global::RefitInternalGenerated.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))]),
                ______refitSettings.UrlResolution
            )
        );
        // Copies request options configured in the settings onto the request, keyed by the
        // IAppointmentApi type. It runs after the request exists and before it is sent.
        global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(______request, ______refitSettings, typeof(global::SendMessageManagerFrontend.Services.IAppointmentApi));
        // Records the interface method name on the request, so code that inspects the message
        // later can tell which API call produced it.
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodName, "DeleteServiceProviderAsync");
        // Stores the unexpanded template with "{id}" still in it, not the filled path, so requests
        // for different ids carry the same RelativePathTemplate value.
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/appointments/providers/{id}");
        // Arguments are attached only when CaptureMethodArguments is set; otherwise the request
        // has no MethodArguments entry at all.
        if (______refitSettings.CaptureMethodArguments)
        {
            // The array lists arguments in declaration order; here it holds only the boxed Guid.
            global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { id });
        }
        // Returns the task from SendAsync directly, so this method never awaits anything itself.
        // The type arguments name the ApiResponse wrapper and its payload type, object here. The
        // third flag is false because this request has no body; the body-sending methods pass
        // Buffered there instead. CancellationToken.None means a caller cannot cancel through this
        // method.
        return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(
            Client,
            ______request,
            ______refitSettings,
            true,
            true,
            false,
            global::System.Threading.CancellationToken.None        );
    }
            /// <inheritdoc />
            ///<remarks>
            /// <para>Path: /api/v1/appointments/week</para>
            /// <para>Method: GET</para>
            /// </remarks>
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.CalendarWeekResponse>> GetWeekAsync([global::Refit.Query()] global::System.DateOnly weekStart, [global::Refit.Query()] global::System.Nullable<global::System.Guid> providerId)
    {
        // Same single read of settings as the route-based calls; here the settings drive two query
        // parameters instead of a path value.
        global::Refit.RefitSettings ______refitSettings = _settings;
        // One check is shared by both query keys, so weekStart and providerId are always formatted
        // the same way within a single call.
        bool ______usesDefaultFormatting = global::RefitInternalGenerated.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(______refitSettings);
        // Query keys are appended to the fixed path. With ignoreQueryCasing false, keys are added
        // exactly as spelled below, for example "weekStart" with its capital S.
        var ______queryBuilder = new global::RefitInternalGenerated.GeneratedQueryStringBuilder("/api/v1/appointments/week", ignoreQueryCasing: false);
        // weekStart is a non-nullable DateOnly, so this key is added on every call with no
        // presence check.
        if (______usesDefaultFormatting)
        {
            // Typed branch: the DateOnly goes straight into the builder without passing through
            // the settings' formatter.
            ______queryBuilder.AddFormattedPreEscapedKey<global::System.DateOnly>("weekStart", weekStart, default, false);
        }
        else
        {
            // Custom branch: FormatUrlParameter receives the value, the static provider marking it
            // as a [Query] parameter, and its declared type. The string it returns is added under
            // "weekStart".
            ______queryBuilder.AddPreEscapedKey("weekStart", global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(______refitSettings, weekStart, ______weekStartAttributeProvider, typeof(global::System.DateOnly)), false);
        }
        // Comparing the Nullable<Guid> with default is a null check. A null providerId leaves the
        // key out entirely, while any non-null value, Guid.Empty included, adds it. Example: with
        // providerId null the query holds only weekStart; with a Guid it holds weekStart followed
        // by providerId.
        if (providerId != default)
        {
            if (______usesDefaultFormatting)
            {
                // Reading .Value cannot throw here because the null case was excluded above; the
                // typed overload receives the bare Guid.
                ______queryBuilder.AddFormattedPreEscapedKey<global::System.Guid>("providerId", providerId.Value, default, false);
            }
            else
            {
                // Unlike the typed branch, the formatter is handed the nullable itself together
                // with typeof(Nullable<Guid>), which matches the declared parameter type.
                ______queryBuilder.AddPreEscapedKey("providerId", global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(______refitSettings, providerId, ______providerIdAttributeProvider, typeof(global::System.Nullable<global::System.Guid>)), false);
            }
        }
        // Build() runs only after every key has been decided, so the URI contains exactly the
        // query parts chosen above.
        var ______request = new global::System.Net.Http.HttpRequestMessage(
            global::System.Net.Http.HttpMethod.Get,
            global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(
                Client,
                ______queryBuilder.Build(),
                ______refitSettings.UrlResolution
            )
        );
        // Options are looked up under IAppointmentApi, the same key as the route-based calls of
        // this class.
        global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(______request, ______refitSettings, typeof(global::SendMessageManagerFrontend.Services.IAppointmentApi));
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodName, "GetWeekAsync");
        // The recorded template is the bare path; query values appear only in the built URI, not
        // in this property.
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/appointments/week");
        if (______refitSettings.CaptureMethodArguments)
        {
            // Both arguments are captured, providerId even when null, so the array always has two
            // entries even when the query has only one key.
            global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { weekStart, providerId });
        }
        // No body here, so the third flag is false. CalendarWeekResponse is the payload type of
        // the returned ApiResponse.
        return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.CalendarWeekResponse>, global::SendMessageManagerFrontend.DTOs.CalendarWeekResponse>(
            Client,
            ______request,
            ______refitSettings,
            true,
            true,
            false,
            global::System.Threading.CancellationToken.None        );
    }
            /// <inheritdoc />
            ///<remarks>
            /// <para>Path: /api/v1/appointments/reminders/config</para>
            /// <para>Method: GET</para>
            /// </remarks>
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.AppointmentReminderConfigResponse>> GetReminderConfigAsync()
    {
        // No parameters, so no formatting check is needed; the settings are still read for
        // UrlResolution, options and sending.
        global::Refit.RefitSettings ______refitSettings = _settings;
        // The path has no placeholders, so it goes to BuildRelativeUri as a plain literal.
        var ______request = new global::System.Net.Http.HttpRequestMessage(
            global::System.Net.Http.HttpMethod.Get,
            global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(
                Client,
                "/api/v1/appointments/reminders/config",
                ______refitSettings.UrlResolution
            )
        );
        // Options are keyed by IAppointmentApi, as in every method of this class.
        global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(______request, ______refitSettings, typeof(global::SendMessageManagerFrontend.Services.IAppointmentApi));
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodName, "GetReminderConfigAsync");
        // The template and the actual path are the same string here because nothing is
        // substituted.
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/appointments/reminders/config");
        if (______refitSettings.CaptureMethodArguments)
        {
            // With no parameters the captured array is empty rather than missing, so a reader of
            // MethodArguments sees a zero-length array whenever capture is on.
            global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[]{});
        }
        // Payload type is AppointmentReminderConfigResponse; the request has no body, so the third
        // flag is false.
        return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.AppointmentReminderConfigResponse>, global::SendMessageManagerFrontend.DTOs.AppointmentReminderConfigResponse>(
            Client,
            ______request,
            ______refitSettings,
            true,
            true,
            false,
            global::System.Threading.CancellationToken.None        );
    }
            /// <inheritdoc />
            ///<remarks>
            /// <para>Path: /api/v1/appointments/providers</para>
            /// <para>Method: GET</para>
            /// </remarks>
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.ServiceProviderResponse>>> GetServiceProvidersAsync()
    {
        // A parameterless GET shaped like GetReminderConfigAsync; only the path and the response
        // type differ.
        global::Refit.RefitSettings ______refitSettings = _settings;
        // The literal is the same prefix that DeleteServiceProviderAsync and
        // UpdateServiceProviderAsync extend with "/{id}".
        var ______request = new global::System.Net.Http.HttpRequestMessage(
            global::System.Net.Http.HttpMethod.Get,
            global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(
                Client,
                "/api/v1/appointments/providers",
                ______refitSettings.UrlResolution
            )
        );
        // Same options step as the other appointment calls.
        global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(______request, ______refitSettings, typeof(global::SendMessageManagerFrontend.Services.IAppointmentApi));
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodName, "GetServiceProvidersAsync");
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/appointments/providers");
        if (______refitSettings.CaptureMethodArguments)
        {
            // Empty argument array for a parameterless call.
            global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[]{});
        }
        // The payload type is a List<ServiceProviderResponse>, so the response's content is the
        // whole list rather than a single provider.
        return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.ServiceProviderResponse>>, global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.ServiceProviderResponse>>(
            Client,
            ______request,
            ______refitSettings,
            true,
            true,
            false,
            global::System.Threading.CancellationToken.None        );
    }
            /// <inheritdoc />
            ///<remarks>
            /// <para>Path: /api/v1/appointments</para>
            /// <para>Method: POST</para>
            /// </remarks>
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.AppointmentResponse>> CreateAsync([global::Refit.Body(buffered: true, serializationMethod: global::Refit.BodySerializationMethod.Default)] global::SendMessageManagerFrontend.DTOs.CreateAppointmentRequest request)
    {
        // First of the body-sending calls. It has no route values, so it skips the formatting
        // check entirely.
        global::Refit.RefitSettings ______refitSettings = _settings;
        // POST to a fixed path; the request must exist before Content can be assigned below.
        var ______request = new global::System.Net.Http.HttpRequestMessage(
            global::System.Net.Http.HttpMethod.Post,
            global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(
                Client,
                "/api/v1/appointments",                ______refitSettings.UrlResolution
            )
        );
        // Serializes request with the default serialization method. The last argument is the
        // negation of Buffered: with Buffered true it receives false, and with Buffered false it
        // receives true.
        ______request.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CreateBodyContent(
            ______refitSettings,
            request,
            global::Refit.BodySerializationMethod.Default,
            !______refitSettings.Buffered
        );
        // Must run after CreateBodyContent because it takes the content just created. Whatever it
        // returns replaces Content, with RequestCompression.Default and CompressionLevel.Optimal
        // passed along.
        ______request.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CompressBodyContent(
            ______request.Content,
            ______refitSettings,
            global::Refit.RequestCompression.Default,
            global::System.IO.Compression.CompressionLevel.Optimal);
        // Options are added after the body is in place, so both the URI and the content are
        // already set when they are applied.
        global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(______request, ______refitSettings, typeof(global::SendMessageManagerFrontend.Services.IAppointmentApi));
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodName, "CreateAsync");
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/appointments");
        // Argument capture follows the same CaptureMethodArguments rule as the bodyless calls.
        if (______refitSettings.CaptureMethodArguments)
        {
            // The captured argument is the same object that was serialized into the body above.
            global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { request });
        }
        // The third flag is Buffered itself, the same setting whose negation was given to
        // CreateBodyContent. The payload is AppointmentResponse.
        return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.AppointmentResponse>, global::SendMessageManagerFrontend.DTOs.AppointmentResponse>(
            Client,
            ______request,
            ______refitSettings,
            true,
            true,
            ______refitSettings.Buffered,
            global::System.Threading.CancellationToken.None        );
    }
            /// <inheritdoc />
            ///<remarks>
            /// <para>Path: /api/v1/appointments/{id}/cancel</para>
            /// <para>Method: POST</para>
            /// </remarks>
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> CancelAsync(global::System.Guid id, [global::Refit.Body(buffered: true, serializationMethod: global::Refit.BodySerializationMethod.Default)] global::SendMessageManagerFrontend.DTOs.CancelAppointmentRequest request)
    {
        // Combines a route value with a body, so it needs both the formatting check and body
        // creation.
        global::Refit.RefitSettings ______refitSettings = _settings;
        // Only the id needs formatting; the body goes through CreateBodyContent instead.
        bool ______usesDefaultFormatting = global::RefitInternalGenerated.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(______refitSettings);
        // (21, 25) marks "{id}" in "/api/v1/appointments/{id}/cancel": the prefix
        // "/api/v1/appointments/" is 21 characters and "{id}" ends at index 25. The "/cancel" that
        // follows is kept unchanged.
        var ______request = new global::System.Net.Http.HttpRequestMessage(
            global::System.Net.Http.HttpMethod.Post,
            global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(
                Client,
                ______usesDefaultFormatting
                    ? global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/appointments/{id}/cancel", ______refitSettings.AllowUnmatchedRouteParameters, (21, 25), id, default)
                    : global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath("/api/v1/appointments/{id}/cancel", ______refitSettings.AllowUnmatchedRouteParameters, [((21, 25), global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(______refitSettings, id, global::RefitInternalGenerated.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))]),                ______refitSettings.UrlResolution
            )
        );
        // Body creation follows URI creation, and uses the same Buffered negation as CreateAsync.
        ______request.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CreateBodyContent(
            ______refitSettings,
            request,
            global::Refit.BodySerializationMethod.Default,
            !______refitSettings.Buffered
        );
        // Compression again wraps the content just created and replaces it.
        ______request.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CompressBodyContent(
            ______request.Content,
            ______refitSettings,
            global::Refit.RequestCompression.Default,
            global::System.IO.Compression.CompressionLevel.Optimal);
        global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(______request, ______refitSettings, typeof(global::SendMessageManagerFrontend.Services.IAppointmentApi));
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodName, "CancelAsync");
        // The template keeps "{id}", so all cancel requests share this property value.
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/appointments/{id}/cancel");
        if (______refitSettings.CaptureMethodArguments)
        {
            // Captures id before the body, matching their order in the method signature.
            global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { id, request });
        }
        // Returns ApiResponse<object>, so there is no typed payload. The third flag follows
        // Buffered because a body is sent.
        return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(
            Client,
            ______request,
            ______refitSettings,
            true,
            true,
            ______refitSettings.Buffered,
            global::System.Threading.CancellationToken.None        );
    }
            /// <inheritdoc />
            ///<remarks>
            /// <para>Path: /api/v1/appointments/{id}/confirm</para>
            /// <para>Method: POST</para>
            /// </remarks>
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.AppointmentResponse>> ConfirmAsync(global::System.Guid id)
    {
        // A POST that carries a route value but no body.
        global::Refit.RefitSettings ______refitSettings = _settings;
        // Same formatting check as the other id-based calls.
        bool ______usesDefaultFormatting = global::RefitInternalGenerated.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(______refitSettings);
        // Uses the same span (21, 25) as CancelAsync, since both templates begin with the
        // 21-character "/api/v1/appointments/".
        var ______request = new global::System.Net.Http.HttpRequestMessage(
            global::System.Net.Http.HttpMethod.Post,
            global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(
                Client,
                ______usesDefaultFormatting
                    ? global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/appointments/{id}/confirm", ______refitSettings.AllowUnmatchedRouteParameters, (21, 25), id, default)
                    : global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath("/api/v1/appointments/{id}/confirm", ______refitSettings.AllowUnmatchedRouteParameters, [((21, 25), global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(______refitSettings, id, global::RefitInternalGenerated.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))]),
                ______refitSettings.UrlResolution
            )
        );
        // No content is set before options are applied, because this POST sends no body.
        global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(______request, ______refitSettings, typeof(global::SendMessageManagerFrontend.Services.IAppointmentApi));
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodName, "ConfirmAsync");
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/appointments/{id}/confirm");
        // With capture on, only the id is recorded.
        if (______refitSettings.CaptureMethodArguments)
        {
            global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { id });
        }
        // Unlike CancelAsync, there is no body, so the third flag is false. The reply is still
        // typed as AppointmentResponse.
        return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.AppointmentResponse>, global::SendMessageManagerFrontend.DTOs.AppointmentResponse>(
            Client,
            ______request,
            ______refitSettings,
            true,
            true,
            false,
            global::System.Threading.CancellationToken.None        );
    }
            /// <inheritdoc />
            ///<remarks>
            /// <para>Path: /api/v1/appointments/providers</para>
            /// <para>Method: POST</para>
            /// </remarks>
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ServiceProviderResponse>> CreateServiceProviderAsync([global::Refit.Body(buffered: true, serializationMethod: global::Refit.BodySerializationMethod.Default)] global::SendMessageManagerFrontend.DTOs.UpsertServiceProviderRequest request)
    {
        // Same path as GetServiceProvidersAsync; only the POST method and the body tell them
        // apart.
        global::Refit.RefitSettings ______refitSettings = _settings;
        // A literal path is passed, so no route formatting takes place.
        var ______request = new global::System.Net.Http.HttpRequestMessage(
            global::System.Net.Http.HttpMethod.Post,
            global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(
                Client,
                "/api/v1/appointments/providers",                ______refitSettings.UrlResolution
            )
        );
        // The UpsertServiceProviderRequest is serialized as the body under the same Buffered rule
        // as the other body calls.
        ______request.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CreateBodyContent(
            ______refitSettings,
            request,
            global::Refit.BodySerializationMethod.Default,
            !______refitSettings.Buffered
        );
        // Compression step; its result becomes the final request content.
        ______request.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CompressBodyContent(
            ______request.Content,
            ______refitSettings,
            global::Refit.RequestCompression.Default,
            global::System.IO.Compression.CompressionLevel.Optimal);
        global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(______request, ______refitSettings, typeof(global::SendMessageManagerFrontend.Services.IAppointmentApi));
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodName, "CreateServiceProviderAsync");
        // Records the same template string as GetServiceProvidersAsync, so the method name is what
        // separates the two in request properties.
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/appointments/providers");
        if (______refitSettings.CaptureMethodArguments)
        {
            // The captured argument is the body object itself.
            global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { request });
        }
        // Payload is a single ServiceProviderResponse; the third flag follows Buffered.
        return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ServiceProviderResponse>, global::SendMessageManagerFrontend.DTOs.ServiceProviderResponse>(
            Client,
            ______request,
            ______refitSettings,
            true,
            true,
            ______refitSettings.Buffered,
            global::System.Threading.CancellationToken.None        );
    }
            /// <inheritdoc />
            ///<remarks>
            /// <para>Path: /api/v1/appointments/{id}</para>
            /// <para>Method: PUT</para>
            /// </remarks>
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.AppointmentResponse>> UpdateAsync(global::System.Guid id, [global::Refit.Body(buffered: true, serializationMethod: global::Refit.BodySerializationMethod.Default)] global::SendMessageManagerFrontend.DTOs.UpdateAppointmentRequest request)
    {
        // A PUT with an id and a body, the same steps as CancelAsync apart from the method and
        // template.
        global::Refit.RefitSettings ______refitSettings = _settings;
        // Formatting check for the id only.
        bool ______usesDefaultFormatting = global::RefitInternalGenerated.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(______refitSettings);
        // Here "{id}" ends the template, again at span (21, 25), so nothing follows the
        // substituted value.
        var ______request = new global::System.Net.Http.HttpRequestMessage(
            global::System.Net.Http.HttpMethod.Put,
            global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(
                Client,
                ______usesDefaultFormatting
                    ? global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/appointments/{id}", ______refitSettings.AllowUnmatchedRouteParameters, (21, 25), id, default)
                    : global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath("/api/v1/appointments/{id}", ______refitSettings.AllowUnmatchedRouteParameters, [((21, 25), global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(______refitSettings, id, global::RefitInternalGenerated.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))]),
                ______refitSettings.UrlResolution
            )
        );
        // Body content is created after the URI, with the inverse-Buffered argument.
        ______request.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CreateBodyContent(
            ______refitSettings,
            request,
            global::Refit.BodySerializationMethod.Default,
            !______refitSettings.Buffered
        );
        // Compression replaces the content created just above.
        ______request.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CompressBodyContent(
            ______request.Content,
            ______refitSettings,
            global::Refit.RequestCompression.Default,
            global::System.IO.Compression.CompressionLevel.Optimal);
        global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(______request, ______refitSettings, typeof(global::SendMessageManagerFrontend.Services.IAppointmentApi));
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodName, "UpdateAsync");
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/appointments/{id}");
        if (______refitSettings.CaptureMethodArguments)
        {
            // Captures id and body in signature order.
            global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { id, request });
        }
        // The reply is typed as AppointmentResponse; the third flag follows Buffered.
        return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.AppointmentResponse>, global::SendMessageManagerFrontend.DTOs.AppointmentResponse>(
            Client,
            ______request,
            ______refitSettings,
            true,
            true,
            ______refitSettings.Buffered,
            global::System.Threading.CancellationToken.None        );
    }
            /// <inheritdoc />
            ///<remarks>
            /// <para>Path: /api/v1/appointments/reminders/config</para>
            /// <para>Method: PUT</para>
            /// </remarks>
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.AppointmentReminderConfigResponse>> UpdateReminderConfigAsync([global::Refit.Body(buffered: true, serializationMethod: global::Refit.BodySerializationMethod.Default)] global::SendMessageManagerFrontend.DTOs.UpdateAppointmentReminderConfigRequest request)
    {
        // A PUT to the same literal path that GetReminderConfigAsync reads with GET.
        global::Refit.RefitSettings ______refitSettings = _settings;
        var ______request = new global::System.Net.Http.HttpRequestMessage(
            global::System.Net.Http.HttpMethod.Put,
            global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(
                Client,
                "/api/v1/appointments/reminders/config",                ______refitSettings.UrlResolution
            )
        );
        // Serializes the reminder-config update as the body.
        ______request.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CreateBodyContent(
            ______refitSettings,
            request,
            global::Refit.BodySerializationMethod.Default,
            !______refitSettings.Buffered
        );
        // Compression step; its output becomes Content.
        ______request.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CompressBodyContent(
            ______request.Content,
            ______refitSettings,
            global::Refit.RequestCompression.Default,
            global::System.IO.Compression.CompressionLevel.Optimal);
        global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(______request, ______refitSettings, typeof(global::SendMessageManagerFrontend.Services.IAppointmentApi));
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodName, "UpdateReminderConfigAsync");
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/appointments/reminders/config");
        if (______refitSettings.CaptureMethodArguments)
        {
            // Captures the single body argument.
            global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { request });
        }
        // Payload type matches the GET on the same path, AppointmentReminderConfigResponse; the
        // third flag follows Buffered.
        return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.AppointmentReminderConfigResponse>, global::SendMessageManagerFrontend.DTOs.AppointmentReminderConfigResponse>(
            Client,
            ______request,
            ______refitSettings,
            true,
            true,
            ______refitSettings.Buffered,
            global::System.Threading.CancellationToken.None        );
    }
            /// <inheritdoc />
            ///<remarks>
            /// <para>Path: /api/v1/appointments/providers/{id}</para>
            /// <para>Method: PUT</para>
            /// </remarks>
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ServiceProviderResponse>> UpdateServiceProviderAsync(global::System.Guid id, [global::Refit.Body(buffered: true, serializationMethod: global::Refit.BodySerializationMethod.Default)] global::SendMessageManagerFrontend.DTOs.UpsertServiceProviderRequest request)
    {
        // A PUT sharing its template and span (31, 35) with DeleteServiceProviderAsync.
        global::Refit.RefitSettings ______refitSettings = _settings;
        bool ______usesDefaultFormatting = global::RefitInternalGenerated.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(______refitSettings);
        // The id fills "{id}" at indexes 31 to 35, the same way as in the DELETE call on this
        // path.
        var ______request = new global::System.Net.Http.HttpRequestMessage(
            global::System.Net.Http.HttpMethod.Put,
            global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(
                Client,
                ______usesDefaultFormatting
                    ? global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/appointments/providers/{id}", ______refitSettings.AllowUnmatchedRouteParameters, (31, 35), id, default)
                    : global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath("/api/v1/appointments/providers/{id}", ______refitSettings.AllowUnmatchedRouteParameters, [((31, 35), global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(______refitSettings, id, global::RefitInternalGenerated.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))]),
                ______refitSettings.UrlResolution
            )
        );
        // The body is the same UpsertServiceProviderRequest type used by
        // CreateServiceProviderAsync.
        ______request.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CreateBodyContent(
            ______refitSettings,
            request,
            global::Refit.BodySerializationMethod.Default,
            !______refitSettings.Buffered
        );
        // Compression step, as in the other body calls.
        ______request.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CompressBodyContent(
            ______request.Content,
            ______refitSettings,
            global::Refit.RequestCompression.Default,
            global::System.IO.Compression.CompressionLevel.Optimal);
        global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(______request, ______refitSettings, typeof(global::SendMessageManagerFrontend.Services.IAppointmentApi));
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodName, "UpdateServiceProviderAsync");
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/appointments/providers/{id}");
        if (______refitSettings.CaptureMethodArguments)
        {
            // Captures id and body in signature order.
            global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { id, request });
        }
        // Payload is a single ServiceProviderResponse; the third flag follows Buffered.
        return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ServiceProviderResponse>, global::SendMessageManagerFrontend.DTOs.ServiceProviderResponse>(
            Client,
            ______request,
            ______refitSettings,
            true,
            true,
            ______refitSettings.Buffered,
            global::System.Threading.CancellationToken.None        );
    }
            /// <summary>
            /// Static and readonly, so one provider is built per class and shared by every instance
            /// and call. It exposes a single QueryAttribute, and only the custom-formatting branch
            /// of GetWeekAsync passes it to FormatUrlParameter for weekStart.
            /// </summary>
            static readonly global::System.Reflection.ICustomAttributeProvider ______weekStartAttributeProvider = new global::RefitInternalGenerated.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });
            /// <summary>
            /// Same kind of provider for providerId: a separate instance whose content equals the
            /// weekStart one, read only when default formatting is off and providerId is non-null.
            /// </summary>
            static readonly global::System.Reflection.ICustomAttributeProvider ______providerIdAttributeProvider = new global::RefitInternalGenerated.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });
        }

        /// <inheritdoc />
        [global::System.CodeDom.Compiler.GeneratedCode("InterfaceStubGeneratorV2", "16.0.0.0")]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::RefitInternalGenerated.SendMessageManagerFrontend.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        private sealed partial class SendMessageManagerFrontendServicesIAttachmentApi : global::SendMessageManagerFrontend.Services.IAttachmentApi
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }

            readonly global::Refit.IRequestBuilder _requestBuilder;
            /// <summary>
            /// Read at the start of every request method; both constructors assign it.
            /// </summary>
            readonly global::Refit.RefitSettings _settings;

            /// <summary>
            /// Initializes a new instance of the <see cref="SendMessageManagerFrontendServicesIAttachmentApi"/> class with the specified HttpClient and request builder.
            /// </summary>
            /// <param name="client">The HttpClient instance to be used for making HTTP requests.</param>
            /// <param name="requestBuilder">The request builder whose settings configure the API client.</param>
            public SendMessageManagerFrontendServicesIAttachmentApi(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                // Client is get-only, so the HttpClient given here serves every request this
                // instance builds.
                Client = client;
                _requestBuilder = requestBuilder;
                // The settings are taken from the builder once, here; later calls read this stored
                // reference rather than asking the builder again.
                _settings = requestBuilder.Settings;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="SendMessageManagerFrontendServicesIAttachmentApi"/> class with the specified HttpClient and RefitSettings.
            /// </summary>
            /// <param name="client">The HttpClient instance to be used for making HTTP requests.</param>
            /// <param name="settings">The RefitSettings instance containing configuration options for the API client.</param>
            public SendMessageManagerFrontendServicesIAttachmentApi(global::System.Net.Http.HttpClient client, global::Refit.RefitSettings settings)
            {
                // This constructor takes settings directly instead of deriving them from a request
                // builder.
                Client = client;
                // _requestBuilder is not assigned on this path, so it keeps its default of null.
                _settings = settings;
            }
            /// <inheritdoc />
            ///<remarks>
            /// <para>Path: /api/v1/attachments/{id}</para>
            /// <para>Method: DELETE</para>
            /// </remarks>
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> DeleteAttachmentAsync(global::System.Guid id)
    {
        // A DELETE by id, the same shape as DeleteServiceProviderAsync, but against the
        // attachments path.
        global::Refit.RefitSettings ______refitSettings = _settings;
        // Formatting check for the single route value.
        bool ______usesDefaultFormatting = global::RefitInternalGenerated.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(______refitSettings);
        // (20, 24) marks "{id}" in "/api/v1/attachments/{id}": "/api/v1/attachments/" is 20
        // characters, one shorter than the appointments prefix, so the span starts one earlier.
        var ______request = new global::System.Net.Http.HttpRequestMessage(
            global::System.Net.Http.HttpMethod.Delete,
            global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(
                Client,
                ______usesDefaultFormatting
                    ? global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/attachments/{id}", ______refitSettings.AllowUnmatchedRouteParameters, (20, 24), id, default)
                    : global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath("/api/v1/attachments/{id}", ______refitSettings.AllowUnmatchedRouteParameters, [((20, 24), global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(______refitSettings, id, global::RefitInternalGenerated.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))]),
                ______refitSettings.UrlResolution
            )
        );
        // Options are keyed by the IAttachmentApi type here, not IAppointmentApi, so settings
        // configured per interface apply separately.
        global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(______request, ______refitSettings, typeof(global::SendMessageManagerFrontend.Services.IAttachmentApi));
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodName, "DeleteAttachmentAsync");
        // Records the template with "{id}" unexpanded.
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/attachments/{id}");
        if (______refitSettings.CaptureMethodArguments)
        {
            // Captures only the id.
            global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { id });
        }
        // No body and no typed payload: ApiResponse<object> with the third flag false.
        return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(
            Client,
            ______request,
            ______refitSettings,
            true,
            true,
            false,
            global::System.Threading.CancellationToken.None        );
    }
            /// <inheritdoc />
            ///<remarks>
            /// <para>Path: /api/v1/attachments</para>
            /// <para>Method: GET</para>
            /// </remarks>
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.PagedResultDto<global::SendMessageManagerFrontend.DTOs.AttachmentDto>>> GetAttachmentsAsync([global::Refit.Query()] int page, [global::Refit.Query()] int pageSize)
    {
        // A paged GET whose two query keys come from plain int parameters.
        global::Refit.RefitSettings ______refitSettings = _settings;
        // One formatting decision covers both page and pageSize.
        bool ______usesDefaultFormatting = global::RefitInternalGenerated.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(______refitSettings);
        // Query keys are appended to the bare attachments path, with casing kept as written.
        var ______queryBuilder = new global::RefitInternalGenerated.GeneratedQueryStringBuilder("/api/v1/attachments", ignoreQueryCasing: false);
        // page is a non-nullable int and is added on every call; nothing here checks its range, so
        // 0 or negative values are sent as given.
        if (______usesDefaultFormatting)
        {
            // Typed branch adds the int without the settings' formatter.
            ______queryBuilder.AddFormattedPreEscapedKey<int>("page", page, default, false);
        }
        else
        {
            // Custom branch formats page through FormatUrlParameter, with its attribute provider
            // and typeof(int).
            ______queryBuilder.AddPreEscapedKey("page", global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(______refitSettings, page, ______pageAttributeProvider, typeof(int)), false);
        }
        // pageSize is likewise always added, after page. Example: page 2 and pageSize 25 give the
        // keys page then pageSize, in that order.
        if (______usesDefaultFormatting)
        {
            // Typed branch for pageSize.
            ______queryBuilder.AddFormattedPreEscapedKey<int>("pageSize", pageSize, default, false);
        }
        else
        {
            // Custom branch for pageSize, using its own attribute provider.
            ______queryBuilder.AddPreEscapedKey("pageSize", global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(______refitSettings, pageSize, ______pageSizeAttributeProvider, typeof(int)), false);
        }
        // Build() runs after both keys are in, so the URI always carries page and pageSize.
        var ______request = new global::System.Net.Http.HttpRequestMessage(
            global::System.Net.Http.HttpMethod.Get,
            global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(
                Client,
                ______queryBuilder.Build(),
                ______refitSettings.UrlResolution
            )
        );
        // Options are keyed by IAttachmentApi.
        global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(______request, ______refitSettings, typeof(global::SendMessageManagerFrontend.Services.IAttachmentApi));
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodName, "GetAttachmentsAsync");
        global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/attachments");
        if (______refitSettings.CaptureMethodArguments)
        {
            // Captures both ints, boxed, in signature order.
            global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(______request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { page, pageSize });
        }
        // Payload is PagedResultDto<AttachmentDto>; there is no body, so the third flag is false.
        return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.PagedResultDto<global::SendMessageManagerFrontend.DTOs.AttachmentDto>>, global::SendMessageManagerFrontend.DTOs.PagedResultDto<global::SendMessageManagerFrontend.DTOs.AttachmentDto>>(
            Client,
            ______request,
            ______refitSettings,
            true,
            true,
            false,
            global::System.Threading.CancellationToken.None        );
    }
        }
    }
}
