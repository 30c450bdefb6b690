/*
 * Implements IScheduleApi and IAccountNoticesApi by turning each interface call into an
 * HttpRequestMessage and passing it to GeneratedRequestRunner.SendAsync on the shared Client.
 * Every method follows the same order: copy _settings to a local, build the relative URI by
 * filling route placeholders or appending query keys, attach a serialized and then compressed body
 * where the call has one, add the configured options plus the method name, the path template and
 * optionally the arguments, then send. Each call returns Task<ApiResponse<T>>, where T is the type
 * read from the response, or object? for calls with no typed result. The account-notices
 * constructors set Client and _settings, and both classes read them on every call.
 */
namespace Refit.Implementation
{
#pragma warning disable 1591

    internal static partial class GeneratedSendMessageManagerFrontend
    {
        // Auto-generated Refit interface implementation
        private sealed partial class SendMessageManagerFrontendServicesIScheduleApi : global::SendMessageManagerFrontend.Services.IScheduleApi
        {
            /// <summary>
            /// These are static attribute providers, one for each query parameter of
            /// GetSchedulesAsync: isActive, search, page and pageSize. Each one reports a single
            /// QueryAttribute, so when FormatUrlParameter is used, it is told that these values
            /// carry that attribute. They are built once per type and shared by every call. Route
            /// parameters pass GeneratedParameterAttributeProvider.Empty instead.
            /// </summary>
            private static readonly global::System.Reflection.ICustomAttributeProvider ______isActiveAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new global::System.Object[] { new global::Refit.QueryAttribute() });
            private static readonly global::System.Reflection.ICustomAttributeProvider ______searchAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new global::System.Object[] { new global::Refit.QueryAttribute() });
            private static readonly global::System.Reflection.ICustomAttributeProvider ______pageAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new global::System.Object[] { new global::Refit.QueryAttribute() });
            private static readonly global::System.Reflection.ICustomAttributeProvider ______pageSizeAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new global::System.Object[] { new global::Refit.QueryAttribute() });

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object?>> RemoveContactFromScheduleAsync(global::System.Guid id, global::System.Guid contactId)
            {
                // Reading the field once into a local means that formatting, path building,
                // options and sending all use the same RefitSettings instance for this request.
                var ____settings = _settings;
                // This flag picks the formatting branch for each route value below. When it is
                // true, FormatInvariant is used. When it is false, the value goes through
                // FormatUrlParameter along with the settings, an attribute provider and the
                // declared type.
                var ____usesDefaultUrlParameterFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings);
                // This is a DELETE on a template with two placeholders. The single-id methods
                // choose between two BuildRequestPath calls. This method makes one call and
                // applies the formatting choice to each value separately. Each (start, end) pair
                // matches where its placeholder sits in the template: {id} covers characters 18 up
                // to 22, and {contactId} covers 32 up to 43. Text inserted before a placeholder
                // therefore shifts these numbers. The filled path then goes through
                // BuildRelativeUri with Client and UrlResolution.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Delete, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/schedules/{id}/contacts/{contactId}", ____settings.AllowUnmatchedRouteParameters, ((18, 22), ____usesDefaultUrlParameterFormatting ? global::Refit.GeneratedRequestRunner.FormatInvariant(id) : global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settings, id, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid))), ((32, 43), ____usesDefaultUrlParameterFormatting ? global::Refit.GeneratedRequestRunner.FormatInvariant(contactId) : global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settings, contactId, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settings.UrlResolution));
                // The interface type is passed, not this class, when the configured request
                // options are attached.
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IScheduleApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "RemoveContactFromScheduleAsync");
                // The recorded template keeps its {id} and {contactId} placeholders. It is the
                // unfilled path, not the final URI.
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/schedules/{id}/contacts/{contactId}");
                // Arguments are recorded only when the setting is on. The array lists them in
                // parameter order, id then contactId, with each Guid boxed into the object array.
                if (____settings.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new global::System.Object?[] { id, contactId });
                }
                // The result is ApiResponse<object?>, so any response body is read as an untyped
                // value. CancellationToken.None is passed, and the method has no token parameter,
                // so callers cannot cancel this request through it.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object?>, object?>(Client, ____request, ____settings, readValue: true, disposeResponse: true, buffered: false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.PagedResultDto<global::SendMessageManagerFrontend.DTOs.ScheduleDto>>> GetSchedulesAsync(global::System.Boolean? isActive, global::System.String? search, global::System.Int32 page, global::System.Int32 pageSize)
            {
                var ____settings = _settings;
                var ____usesDefaultUrlParameterFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings);
                // The builder starts from the bare path with no placeholders. Keys are appended in
                // call order, so the query holds isActive, search, page and pageSize, minus
                // whichever of the first two are null.
                var ____queryBuilder = new global::Refit.GeneratedQueryStringBuilder("/api/v1/schedules", false);
                // Null filters are left out of the query entirely. For example, the arguments
                // (null, "abc", 1, 20) produce only the search, page and pageSize keys.
                if (isActive != null)
                {
                    // On the default branch the bool is written with bool.ToString(), which gives
                    // "True" or "False" with a capital letter. On the other branch,
                    // FormatUrlParameter receives the nullable value, its QueryAttribute provider
                    // and typeof(bool?).
                    ____queryBuilder.AddPreEscapedKey("isActive", (____usesDefaultUrlParameterFormatting ? isActive.Value.ToString() : global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settings, isActive, ______isActiveAttributeProvider, typeof(global::System.Boolean?))), addFirst: false);
                }
                if (search != null)
                {
                    // On the default branch the string is handed to AddPreEscapedKey unchanged.
                    // The other branch formats it with the search provider and typeof(string).
                    ____queryBuilder.AddPreEscapedKey("search", (____usesDefaultUrlParameterFormatting ? search : global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settings, search, ______searchAttributeProvider, typeof(global::System.String))), addFirst: false);
                }
                // page is a non-nullable int, so it is always added, including zero or negative
                // values. The default branch uses the generic AddFormattedPreEscapedKey<int>,
                // while the other branch formats through FormatUrlParameter with the page
                // provider.
                if (____usesDefaultUrlParameterFormatting) ____queryBuilder.AddFormattedPreEscapedKey<global::System.Int32>("page", page, null, false);
                else ____queryBuilder.AddPreEscapedKey("page", (global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settings, page, ______pageAttributeProvider, typeof(global::System.Int32))), addFirst: false);
                // pageSize follows the same two branches as page and is appended after it.
                if (____usesDefaultUrlParameterFormatting) ____queryBuilder.AddFormattedPreEscapedKey<global::System.Int32>("pageSize", pageSize, null, false);
                else ____queryBuilder.AddPreEscapedKey("pageSize", (global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settings, pageSize, ______pageSizeAttributeProvider, typeof(global::System.Int32))), addFirst: false);
                // Build() joins the path and the collected keys into the relative target of the
                // GET request.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, ____queryBuilder.Build(), ____settings.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IScheduleApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "GetSchedulesAsync");
                // The recorded template is the bare path, without the query string added by the
                // builder.
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/schedules");
                if (____settings.CaptureMethodArguments)
                {
                    // The four arguments are recorded in declaration order, nulls included, even
                    // though the null filters were left out of the URI.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new global::System.Object?[] { isActive, search, page, pageSize });
                }
                // The response is read as a PagedResultDto of ScheduleDto, using the same fixed
                // send flags as the other calls without a body.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.PagedResultDto<global::SendMessageManagerFrontend.DTOs.ScheduleDto>>, global::SendMessageManagerFrontend.DTOs.PagedResultDto<global::SendMessageManagerFrontend.DTOs.ScheduleDto>>(Client, ____request, ____settings, readValue: true, disposeResponse: true, buffered: false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ScheduleDto>> GetScheduleAsync(global::System.Guid id)
            {
                var ____settings = _settings;
                var ____usesDefaultUrlParameterFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings);
                // With one placeholder, the default branch passes the raw Guid and the (18, 22)
                // pair to one BuildRequestPath overload. The other branch passes a tuple that
                // holds the pair and a string already run through FormatUrlParameter. The pair
                // marks {id} in "/api/v1/schedules/{id}", characters 18 up to 22.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, ____usesDefaultUrlParameterFormatting ? global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/schedules/{id}", ____settings.AllowUnmatchedRouteParameters, (18, 22), id) : global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/schedules/{id}", ____settings.AllowUnmatchedRouteParameters, ((18, 22), global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settings, id, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settings.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IScheduleApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "GetScheduleAsync");
                // The template is recorded with {id} still in it, not the requested Guid.
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/schedules/{id}");
                if (____settings.CaptureMethodArguments)
                {
                    // Only id is recorded, when capture is enabled.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new global::System.Object?[] { id });
                }
                // The body of a successful response is read into a single ScheduleDto.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ScheduleDto>, global::SendMessageManagerFrontend.DTOs.ScheduleDto>(Client, ____request, ____settings, readValue: true, disposeResponse: true, buffered: false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.PushBroadcastDto>>> GetActivePushBroadcastsAsync()
            {
                var ____settings = _settings;
                // The call has no parameters, so no formatting flag is computed, and the literal
                // path goes straight to BuildRelativeUri.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/schedules/push/active", ____settings.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IScheduleApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "GetActivePushBroadcastsAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/schedules/push/active");
                if (____settings.CaptureMethodArguments)
                {
                    // When capture is on, MethodArguments is set to an empty array rather than
                    // being left out, because there are no arguments to record.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, global::System.Array.Empty<global::System.Object?>());
                }
                // The response is read as a List<PushBroadcastDto>.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.PushBroadcastDto>>, global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.PushBroadcastDto>>(Client, ____request, ____settings, readValue: true, disposeResponse: true, buffered: false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ScheduleDto>> CreateScheduleAsync(global::SendMessageManagerFrontend.DTOs.CreateScheduleDto dto)
            {
                var ____settings = _settings;
                // This is a POST to the fixed collection path. All caller data travels in the body
                // built from dto.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/schedules", ____settings.UrlResolution));
                // dto is serialized with the default body serialization method. The buffered
                // argument here is the negation of settings.Buffered, while SendAsync below
                // receives settings.Buffered itself. With Buffered set to true, the content is
                // created with buffered false and the send runs with buffered true, and the
                // reverse applies when the setting is false.
                ____request.Content = global::Refit.GeneratedRequestRunner.CreateBodyContent(____settings, dto, global::Refit.BodySerializationMethod.Default, buffered: !____settings.Buffered);
                // CompressBodyContent takes the content just created and replaces it, so it has to
                // run after CreateBodyContent. It receives the settings,
                // RequestCompression.Default and CompressionLevel.Optimal.
                ____request.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(____request.Content, ____settings, global::Refit.RequestCompression.Default, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IScheduleApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "CreateScheduleAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/schedules");
                if (____settings.CaptureMethodArguments)
                {
                    // When capture is on, the dto instance itself is recorded.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new global::System.Object?[] { dto });
                }
                // The methods that send a body pass settings.Buffered here, while the methods
                // without a body pass false.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ScheduleDto>, global::SendMessageManagerFrontend.DTOs.ScheduleDto>(Client, ____request, ____settings, readValue: true, disposeResponse: true, buffered: ____settings.Buffered, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.AddContactsResult>> AddContactsToScheduleAsync(global::System.Guid id, global::System.Collections.Generic.List<global::System.Guid> contactIds)
            {
                var ____settings = _settings;
                var ____usesDefaultUrlParameterFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings);
                // id fills the {id} placeholder at characters 18 up to 22, chosen by the same
                // two-branch pattern as GetScheduleAsync.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, ____usesDefaultUrlParameterFormatting ? global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/schedules/{id}/contacts", ____settings.AllowUnmatchedRouteParameters, (18, 22), id) : global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/schedules/{id}/contacts", ____settings.AllowUnmatchedRouteParameters, ((18, 22), global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settings, id, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settings.UrlResolution));
                // The List<Guid> of contact ids, not the id, is serialized as the body. It then
                // gets the same compression step as the other body methods.
                ____request.Content = global::Refit.GeneratedRequestRunner.CreateBodyContent(____settings, contactIds, global::Refit.BodySerializationMethod.Default, buffered: !____settings.Buffered);
                ____request.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(____request.Content, ____settings, global::Refit.RequestCompression.Default, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IScheduleApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "AddContactsToScheduleAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/schedules/{id}/contacts");
                if (____settings.CaptureMethodArguments)
                {
                    // The path id is recorded first, followed by the contact list that forms the
                    // body.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new global::System.Object?[] { id, contactIds });
                }
                // The response is read into AddContactsResult.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.AddContactsResult>, global::SendMessageManagerFrontend.Services.AddContactsResult>(Client, ____request, ____settings, readValue: true, disposeResponse: true, buffered: ____settings.Buffered, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.ToggleResult>> ToggleScheduleAsync(global::System.Guid id)
            {
                var ____settings = _settings;
                var ____usesDefaultUrlParameterFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings);
                // This is a POST with no body. The id in the path is the only data sent, so
                // Content is never assigned, and the send below passes buffered false.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, ____usesDefaultUrlParameterFormatting ? global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/schedules/{id}/toggle", ____settings.AllowUnmatchedRouteParameters, (18, 22), id) : global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/schedules/{id}/toggle", ____settings.AllowUnmatchedRouteParameters, ((18, 22), global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settings, id, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settings.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IScheduleApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "ToggleScheduleAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/schedules/{id}/toggle");
                if (____settings.CaptureMethodArguments)
                {
                    // Only id is recorded, when capture is enabled.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new global::System.Object?[] { id });
                }
                // The response is read into ToggleResult.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.ToggleResult>, global::SendMessageManagerFrontend.Services.ToggleResult>(Client, ____request, ____settings, readValue: true, disposeResponse: true, buffered: false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ScheduleDto>> DuplicateScheduleAsync(global::System.Guid id)
            {
                var ____settings = _settings;
                var ____usesDefaultUrlParameterFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings);
                // This has the same shape as ToggleScheduleAsync, a POST without a body that
                // carries only id in the path. It differs in the template and in reading a
                // ScheduleDto back.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, ____usesDefaultUrlParameterFormatting ? global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/schedules/{id}/duplicate", ____settings.AllowUnmatchedRouteParameters, (18, 22), id) : global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/schedules/{id}/duplicate", ____settings.AllowUnmatchedRouteParameters, ((18, 22), global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settings, id, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settings.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IScheduleApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "DuplicateScheduleAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/schedules/{id}/duplicate");
                if (____settings.CaptureMethodArguments)
                {
                    // Only id is recorded, when capture is enabled.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new global::System.Object?[] { id });
                }
                // The response is read into a ScheduleDto.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ScheduleDto>, global::SendMessageManagerFrontend.DTOs.ScheduleDto>(Client, ____request, ____settings, readValue: true, disposeResponse: true, buffered: false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object?>> CancelPushBroadcastAsync(global::System.Guid broadcastId)
            {
                var ____settings = _settings;
                var ____usesDefaultUrlParameterFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings);
                // The placeholder sits after "/api/v1/schedules/push/cancel/", so its pair is (30,
                // 43), covering the 13 characters of {broadcastId}. There is no body, and the Guid
                // in the path is the only input.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, ____usesDefaultUrlParameterFormatting ? global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/schedules/push/cancel/{broadcastId}", ____settings.AllowUnmatchedRouteParameters, (30, 43), broadcastId) : global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/schedules/push/cancel/{broadcastId}", ____settings.AllowUnmatchedRouteParameters, ((30, 43), global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settings, broadcastId, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settings.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IScheduleApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "CancelPushBroadcastAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/schedules/push/cancel/{broadcastId}");
                if (____settings.CaptureMethodArguments)
                {
                    // Only broadcastId is recorded, when capture is enabled.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new global::System.Object?[] { broadcastId });
                }
                // As with RemoveContactFromScheduleAsync, the result is ApiResponse<object?>.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object?>, object?>(Client, ____request, ____settings, readValue: true, disposeResponse: true, buffered: false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ScheduleDto>> UpdateScheduleAsync(global::System.Guid id, global::SendMessageManagerFrontend.DTOs.UpdateScheduleDto dto)
            {
                var ____settings = _settings;
                var ____usesDefaultUrlParameterFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings);
                // This is a PUT to the same template that GetScheduleAsync reads. id fills the
                // path, and dto becomes the body.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Put, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, ____usesDefaultUrlParameterFormatting ? global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/schedules/{id}", ____settings.AllowUnmatchedRouteParameters, (18, 22), id) : global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/schedules/{id}", ____settings.AllowUnmatchedRouteParameters, ((18, 22), global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settings, id, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settings.UrlResolution));
                // The body is serialized from dto with buffered set to the negation of
                // settings.Buffered, and then compressed on the next line, in the same way as
                // CreateScheduleAsync.
                ____request.Content = global::Refit.GeneratedRequestRunner.CreateBodyContent(____settings, dto, global::Refit.BodySerializationMethod.Default, buffered: !____settings.Buffered);
                ____request.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(____request.Content, ____settings, global::Refit.RequestCompression.Default, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IScheduleApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "UpdateScheduleAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/schedules/{id}");
                if (____settings.CaptureMethodArguments)
                {
                    // The arguments are recorded in parameter order, the path id before the body
                    // dto.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new global::System.Object?[] { id, dto });
                }
                // Because a body is sent, settings.Buffered is passed here rather than false, and
                // the response is read into a ScheduleDto.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ScheduleDto>, global::SendMessageManagerFrontend.DTOs.ScheduleDto>(Client, ____request, ____settings, readValue: true, disposeResponse: true, buffered: ____settings.Buffered, global::System.Threading.CancellationToken.None);
            }
        }

        // Auto-generated Refit interface implementation
        [global::System.CodeDom.Compiler.GeneratedCode("InterfaceStubGeneratorV2", "16.0.0.0")]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::RefitInternalGenerated.SendMessageManagerFrontend.Preserve]
        private sealed class SendMessageManagerFrontendServicesIAccountNoticesApi : global::SendMessageManagerFrontend.Services.IAccountNoticesApi
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            /// <summary>
            /// Only the first constructor sets this field, and the second leaves it null.
            /// </summary>
            readonly global::Refit.IRequestBuilder _requestBuilder;
            /// <summary>
            /// This holds the RefitSettings read by every method of this class. Both constructors
            /// set it.
            /// </summary>
            readonly global::Refit.RefitSettings _settings;

            /// <inheritdoc />
            public SendMessageManagerFrontendServicesIAccountNoticesApi(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                Client = client;
                _requestBuilder = requestBuilder;
                // The settings come from the request builder, so this instance uses whatever
                // RefitSettings that builder exposes when it is constructed.
                _settings = requestBuilder.Settings;
            }

            /// <inheritdoc />
            public SendMessageManagerFrontendServicesIAccountNoticesApi(global::System.Net.Http.HttpClient client, global::Refit.RefitSettings settings)
            {
                Client = client;
                // This overload takes the settings directly and never assigns _requestBuilder.
                _settings = settings;
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.AccountNoticeSettings>> GetAsync()
            {
                var ____settings = _settings;
                // This is a GET on a fixed path with no parameters, so no formatting flag or query
                // builder is needed.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/account-notices", ____settings.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IAccountNoticesApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "GetAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/account-notices");
                if (____settings.CaptureMethodArguments)
                {
                    // When capture is on, MethodArguments is set to an empty array.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, global::System.Array.Empty<global::System.Object?>());
                }
                // The response is read into AccountNoticeSettings, the same type SaveAsync sends.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.AccountNoticeSettings>, global::SendMessageManagerFrontend.Services.AccountNoticeSettings>(Client, ____request, ____settings, readValue: true, disposeResponse: true, buffered: false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.AccountNoticeSettings>> SaveAsync(global::SendMessageManagerFrontend.Services.AccountNoticeSettings settings)
            {
                var ____settings = _settings;
                // This is a PUT to the same fixed path that GetAsync reads.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Put, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/account-notices", ____settings.UrlResolution));
                // The parameter named settings is the AccountNoticeSettings body, while
                // ____settings is the RefitSettings copy. Mixing up the two would serialize the
                // wrong object or read the wrong options.
                ____request.Content = global::Refit.GeneratedRequestRunner.CreateBodyContent(____settings, settings, global::Refit.BodySerializationMethod.Default, buffered: !____settings.Buffered);
                // Compression replaces the content just created, as in the schedule body methods.
                ____request.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(____request.Content, ____settings, global::Refit.RequestCompression.Default, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IAccountNoticesApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "SaveAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/account-notices");
                if (____settings.CaptureMethodArguments)
                {
                    // When capture is on, the AccountNoticeSettings parameter is recorded, not the
                    // RefitSettings.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new global::System.Object?[] { settings });
                }
                // The response is read back as AccountNoticeSettings, and settings.Buffered is
                // passed because this call sends a body.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.AccountNoticeSettings>, global::SendMessageManagerFrontend.Services.AccountNoticeSettings>(Client, ____request, ____settings, readValue: true, disposeResponse: true, buffered: ____settings.Buffered, global::System.Threading.CancellationToken.None);
            }
        }
    }
#pragma warning restore 1591
}
