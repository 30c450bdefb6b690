/*
 * Sends the contact-group REST calls: each method builds one HttpRequestMessage against a path
 * under /api/v1/contactgroups and passes it to GeneratedRequestRunner.SendAsync, together with
 * Client and the shared _settings, which the rest of the partial class holds. The returned task
 * yields an ApiResponse. Methods that take a group id put it into the {id} placeholder, choosing
 * either typed or settings-driven formatting. Methods that take a DTO serialize it into the
 * request content first. Each request is then tagged with the interface's configured options, the
 * method name, the route template and, when CaptureMethodArguments is set, the call's arguments,
 * and only then is it sent.
 */
namespace Refit.Implementation
{
    internal static partial class GeneratedSendMessageManagerFrontend
    {
        private sealed partial class SendMessageManagerFrontendServicesIContactGroupApi : global::SendMessageManagerFrontend.Services.IContactGroupApi
        {
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> DeleteGroupAsync(global::System.Guid id)
            {
                // Reads _settings once, so that path building, option tagging, argument capture
                // and sending in this call all use the same settings reference.
                var ____settingsLocal = _settings;
                // Chooses between the two path-building branches below. When this is true, the
                // Guid is handed to BuildRequestPath as a typed value with null as its last
                // argument. Otherwise the Guid is first turned into text by FormatUrlParameter,
                // using these settings, an empty attribute provider and the declared Guid type.
                var ____usesDefaultUrlFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settingsLocal);
                // The pair (22, 26) is the character span of {id} in the template:
                // "/api/v1/contactgroups/" is 22 characters long, so the placeholder takes indices
                // 22 to 25 and ends before 26. If the template text changes, this pair must be
                // recounted or the id is written over the wrong characters. BuildRelativeUri then
                // combines the filled path with Client according to the UrlResolution setting.
                var ____requestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Delete, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client,
                ____usesDefaultUrlFormatting
                ? global::Refit.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/contactgroups/{id}",
                ____settingsLocal.AllowUnmatchedRouteParameters, (22, 26), id, null)
                : global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/contactgroups/{id}",
                ____settingsLocal.AllowUnmatchedRouteParameters,
                ((22, 26),
                global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settingsLocal, id, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settingsLocal.UrlResolution));
                // Looks up request options by the interface type rather than the method, so every
                // method in this class receives the same configured options. This runs after the
                // URI is fixed and before the per-method properties.
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____requestMessage, ____settingsLocal, typeof(global::SendMessageManagerFrontend.Services.IContactGroupApi));
                // Stores the method name and, on the next line, the unfilled route template as
                // request properties, so code that holds only the message can tell which call and
                // which route produced it without parsing the final URI.
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "DeleteGroupAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contactgroups/{id}");
                // Arguments are attached only when CaptureMethodArguments is on; when it is off,
                // this step adds nothing to the message.
                if (____settingsLocal.CaptureMethodArguments)
                {
                    // The array holds the call's arguments in parameter order; here that is just
                    // the boxed Guid.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty<object[]>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { id });
                }
                // Sends with the response body typed as object and with CancellationToken.None, so
                // callers of this method cannot cancel the request. The last flag is fixed at
                // false here, whereas the methods that send a body pass the Buffered setting in
                // that position.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ____requestMessage, ____settingsLocal, true, true, false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.ContactGroupDto>>> GetGroupsAsync()
            {
                var ____settingsLocal = _settings;
                // This route has no placeholders, so the literal template is used directly as the
                // path and no formatting choice is made.
                var ____requestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/contactgroups", ____settingsLocal.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____requestMessage, ____settingsLocal, typeof(global::SendMessageManagerFrontend.Services.IContactGroupApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "GetGroupsAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contactgroups");
                if (____settingsLocal.CaptureMethodArguments)
                {
                    // With no parameters, the captured array is empty rather than left out, so a
                    // MethodArguments entry is still present whenever capture is on.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty<object[]>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] {  });
                }
                // The list type appears twice: once wrapped in ApiResponse as the task result, and
                // once bare as the body type that SendAsync is asked for.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.ContactGroupDto>>, global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.ContactGroupDto>>(Client, ____requestMessage, ____settingsLocal, true, true, false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ContactGroupDto>> GetGroupAsync(global::System.Guid id)
            {
                var ____settingsLocal = _settings;
                var ____usesDefaultUrlFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settingsLocal);
                // Uses the same template and the same (22, 26) span as DeleteGroupAsync; apart
                // from the response type, only the HTTP verb differs.
                var ____requestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client,
                ____usesDefaultUrlFormatting
                ? global::Refit.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/contactgroups/{id}",
                ____settingsLocal.AllowUnmatchedRouteParameters, (22, 26), id, null)
                : global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/contactgroups/{id}",
                ____settingsLocal.AllowUnmatchedRouteParameters,
                ((22, 26),
                global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settingsLocal, id, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settingsLocal.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____requestMessage, ____settingsLocal, typeof(global::SendMessageManagerFrontend.Services.IContactGroupApi));
                // Apart from the verb, this name is what tells this message apart from
                // DeleteGroupAsync's, since both carry the same route template.
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "GetGroupAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contactgroups/{id}");
                if (____settingsLocal.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty<object[]>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { id });
                }
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ContactGroupDto>, global::SendMessageManagerFrontend.DTOs.ContactGroupDto>(Client, ____requestMessage, ____settingsLocal, true, true, false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.ContactDto>>> GetGroupContactsAsync(global::System.Guid id)
            {
                var ____settingsLocal = _settings;
                var ____usesDefaultUrlFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settingsLocal);
                // The template continues past the placeholder with /contacts, but the span stays
                // (22, 26), because only the text before {id} decides where it starts and {id}
                // itself is 4 characters long.
                var ____requestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client,
                ____usesDefaultUrlFormatting
                ? global::Refit.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/contactgroups/{id}/contacts",
                ____settingsLocal.AllowUnmatchedRouteParameters, (22, 26), id, null)
                : global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/contactgroups/{id}/contacts",
                ____settingsLocal.AllowUnmatchedRouteParameters,
                ((22, 26),
                global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settingsLocal, id, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settingsLocal.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____requestMessage, ____settingsLocal, typeof(global::SendMessageManagerFrontend.Services.IContactGroupApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "GetGroupContactsAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contactgroups/{id}/contacts");
                if (____settingsLocal.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty<object[]>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { id });
                }
                // The body is read as a list of ContactDto, not ContactGroupDto, even though the
                // route sits under a group.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.ContactDto>>, global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.ContactDto>>(Client, ____requestMessage, ____settingsLocal, true, true, false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ContactGroupDto>> CreateGroupAsync(global::SendMessageManagerFrontend.DTOs.CreateContactGroupDto dto)
            {
                var ____settingsLocal = _settings;
                // No id appears in this route, so the POST goes to the collection path itself, the
                // same URI that GetGroupsAsync reads.
                var ____requestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/contactgroups", ____settingsLocal.UrlResolution));
                // The DTO is serialized with the default body serialization method and then passed
                // through CompressBodyContent with RequestCompression.Disabled and an Optimal
                // level. The fourth argument to CreateBodyContent is the negation of Buffered,
                // while SendAsync below receives Buffered itself. Both steps therefore follow the
                // one setting and stay consistent when it is toggled.
                ____requestMessage.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.DTOs.CreateContactGroupDto>(____settingsLocal, dto, global::Refit.BodySerializationMethod.Default, !____settingsLocal.Buffered), ____settingsLocal, global::Refit.RequestCompression.Disabled, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____requestMessage, ____settingsLocal, typeof(global::SendMessageManagerFrontend.Services.IContactGroupApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "CreateGroupAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contactgroups");
                if (____settingsLocal.CaptureMethodArguments)
                {
                    // The array captures the DTO reference as passed in, not its serialized
                    // content.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty<object[]>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { dto });
                }
                // Unlike the calls without a body, the last flag here follows Buffered, matching
                // the way the content was created above.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ContactGroupDto>, global::SendMessageManagerFrontend.DTOs.ContactGroupDto>(Client, ____requestMessage, ____settingsLocal, true, true, ____settingsLocal.Buffered, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> AddContactsToGroupAsync(global::System.Guid id, global::SendMessageManagerFrontend.DTOs.AddContactsToGroupDto dto)
            {
                var ____settingsLocal = _settings;
                var ____usesDefaultUrlFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settingsLocal);
                // Posts to the same /contacts sub-path that GetGroupContactsAsync reads from; only
                // the verb and the body separate the two requests.
                var ____requestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client,
                ____usesDefaultUrlFormatting
                ? global::Refit.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/contactgroups/{id}/contacts",
                ____settingsLocal.AllowUnmatchedRouteParameters, (22, 26), id, null)
                : global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/contactgroups/{id}/contacts",
                ____settingsLocal.AllowUnmatchedRouteParameters,
                ((22, 26),
                global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settingsLocal, id, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settingsLocal.UrlResolution));
                // The body is built the same way as in CreateGroupAsync, with buffering tied to
                // Buffered and compression disabled. It must be set before SendAsync, because the
                // message is sent as it stands.
                ____requestMessage.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.DTOs.AddContactsToGroupDto>(____settingsLocal, dto, global::Refit.BodySerializationMethod.Default, !____settingsLocal.Buffered), ____settingsLocal, global::Refit.RequestCompression.Disabled, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____requestMessage, ____settingsLocal, typeof(global::SendMessageManagerFrontend.Services.IContactGroupApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "AddContactsToGroupAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contactgroups/{id}/contacts");
                if (____settingsLocal.CaptureMethodArguments)
                {
                    // Both arguments are captured in parameter order, id first and then dto.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty<object[]>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { id, dto });
                }
                // The response body is typed as object, as in DeleteGroupAsync, so no result model
                // is read back from this POST.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ____requestMessage, ____settingsLocal, true, true, ____settingsLocal.Buffered, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.ConvertToWhatsAppResult>> ConvertToWhatsAppGroupAsync(global::System.Guid id, global::SendMessageManagerFrontend.Services.ConvertToWhatsAppRequest dto)
            {
                var ____settingsLocal = _settings;
                var ____usesDefaultUrlFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settingsLocal);
                // For "/api/v1/contactgroups/{id}/convert-to-whatsapp" the span is still (22, 26);
                // the suffix after {id} does not move where the placeholder starts.
                var ____requestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client,
                ____usesDefaultUrlFormatting
                ? global::Refit.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/contactgroups/{id}/convert-to-whatsapp",
                ____settingsLocal.AllowUnmatchedRouteParameters, (22, 26), id, null)
                : global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/contactgroups/{id}/convert-to-whatsapp",
                ____settingsLocal.AllowUnmatchedRouteParameters,
                ((22, 26),
                global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settingsLocal, id, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settingsLocal.UrlResolution));
                // The request and result types come from the Services namespace rather than DTOs;
                // otherwise serialization, compression and the buffering flag are the same as in
                // the other POST methods.
                ____requestMessage.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.Services.ConvertToWhatsAppRequest>(____settingsLocal, dto, global::Refit.BodySerializationMethod.Default, !____settingsLocal.Buffered), ____settingsLocal, global::Refit.RequestCompression.Disabled, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____requestMessage, ____settingsLocal, typeof(global::SendMessageManagerFrontend.Services.IContactGroupApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "ConvertToWhatsAppGroupAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contactgroups/{id}/convert-to-whatsapp");
                if (____settingsLocal.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty<object[]>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { id, dto });
                }
                // Returns the task of an ApiResponse whose body is read as
                // ConvertToWhatsAppResult, with the last flag following Buffered as for the other
                // methods that send a body.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.ConvertToWhatsAppResult>, global::SendMessageManagerFrontend.Services.ConvertToWhatsAppResult>(Client, ____requestMessage, ____settingsLocal, true, true, ____settingsLocal.Buffered, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ContactGroupDto>> UpdateGroupAsync(global::System.Guid id, global::SendMessageManagerFrontend.DTOs.UpdateContactGroupDto dto)
            {
                var ____settingsLocal = _settings;
                var ____usesDefaultUrlFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settingsLocal);
                // Uses PUT against the single-group path, the same URI that GetGroupAsync and
                // DeleteGroupAsync build for a given id.
                var ____requestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Put, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client,
                ____usesDefaultUrlFormatting
                ? global::Refit.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/contactgroups/{id}",
                ____settingsLocal.AllowUnmatchedRouteParameters, (22, 26), id, null)
                : global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/contactgroups/{id}",
                ____settingsLocal.AllowUnmatchedRouteParameters,
                ((22, 26),
                global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settingsLocal, id, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))), ____settingsLocal.UrlResolution));
                ____requestMessage.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.DTOs.UpdateContactGroupDto>(____settingsLocal, dto, global::Refit.BodySerializationMethod.Default, !____settingsLocal.Buffered), ____settingsLocal, global::Refit.RequestCompression.Disabled, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____requestMessage, ____settingsLocal, typeof(global::SendMessageManagerFrontend.Services.IContactGroupApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "UpdateGroupAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty<string>(____requestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contactgroups/{id}");
                if (____settingsLocal.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty<object[]>(____requestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[] { id, dto });
                }
                // Reads the response as a ContactGroupDto, the same body type that
                // CreateGroupAsync and GetGroupAsync use.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ContactGroupDto>, global::SendMessageManagerFrontend.DTOs.ContactGroupDto>(Client, ____requestMessage, ____settingsLocal, true, true, ____settingsLocal.Buffered, global::System.Threading.CancellationToken.None);
            }
        }
    }
}
