#nullable enable

#pragma warning disable

#pragma warning disable CS1591

namespace Refit.Implementation
{
    internal static partial class GeneratedSendMessageManagerFrontend
    {
        private sealed partial class SendMessageManagerFrontendServicesIContactApi : global::SendMessageManagerFrontend.Services.IContactApi
        {
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.BulkDeleteResult>> DeleteContactsBulkAsync(global::System.Collections.Generic.List<global::System.Guid> ids)
            {
                var ____reqTarget = _settings;
                var ____httpRequestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Delete, global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/contacts/bulk", ____reqTarget.UrlResolution));
                ____httpRequestMessage.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CreateBodyContent<global::System.Collections.Generic.List<global::System.Guid>>(____reqTarget, ids, global::Refit.BodySerializationMethod.Default, !____reqTarget.Buffered);
                ____httpRequestMessage.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CompressBodyContent(____httpRequestMessage.Content, ____reqTarget, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(____httpRequestMessage, ____reqTarget, typeof(global::SendMessageManagerFrontend.Services.IContactApi));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "DeleteContactsBulkAsync");
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contacts/bulk");
                if (_settings.CaptureMethodArguments)
                {
                    global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[] { ids });
                }
                return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.BulkDeleteResult>, global::SendMessageManagerFrontend.Services.BulkDeleteResult>(Client, ____httpRequestMessage, ____reqTarget, true, true, ____reqTarget.Buffered, global::System.Threading.CancellationToken.None);
            }

            static readonly global::System.Reflection.ICustomAttributeProvider ______searchAttributeProvider = new global::RefitInternalGenerated.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new global::Refit.QueryAttribute());
            static readonly global::System.Reflection.ICustomAttributeProvider ______tagAttributeProvider = new global::RefitInternalGenerated.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new global::Refit.QueryAttribute());
            static readonly global::System.Reflection.ICustomAttributeProvider ______isActiveAttributeProvider = new global::RefitInternalGenerated.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new global::Refit.QueryAttribute());
            static readonly global::System.Reflection.ICustomAttributeProvider ______pageAttributeProvider = new global::RefitInternalGenerated.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new global::Refit.QueryAttribute());
            static readonly global::System.Reflection.ICustomAttributeProvider ______pageSizeAttributeProvider = new global::RefitInternalGenerated.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new global::Refit.QueryAttribute());
            static readonly global::System.Reflection.ICustomAttributeProvider ______cursorAttributeProvider = new global::RefitInternalGenerated.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new global::Refit.QueryAttribute());
            static readonly global::System.Reflection.ICustomAttributeProvider ______sortByAttributeProvider = new global::RefitInternalGenerated.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new global::Refit.QueryAttribute());
            static readonly global::System.Reflection.ICustomAttributeProvider ______sortDirectionAttributeProvider = new global::RefitInternalGenerated.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new global::Refit.QueryAttribute());
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.ContactListResponse>> GetContactsAsync(string? search, string? tag, bool? isActive, int page, int pageSize, string? cursor, string? sortBy, string? sortDirection)
            {
                var ____reqTarget = _settings;
                var ____canUseDefaultUrlParameterFormatting = global::RefitInternalGenerated.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____reqTarget);
                var ____queryBuilder = new global::RefitInternalGenerated.GeneratedQueryStringBuilder("/api/v1/contacts", false);
                if (search is not null)
                {
                    ____queryBuilder.AddPreEscapedKey("search", ____canUseDefaultUrlParameterFormatting ? search : global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(____reqTarget, search, ______searchAttributeProvider, typeof(string)));
                }
                if (tag is not null)
                {
                    ____queryBuilder.AddPreEscapedKey("tag", ____canUseDefaultUrlParameterFormatting ? tag : global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(____reqTarget, tag, ______tagAttributeProvider, typeof(string)));
                }
                if (isActive.HasValue)
                {
                    ____queryBuilder.AddPreEscapedKey("isActive", ____canUseDefaultUrlParameterFormatting ? isActive.Value.ToString() : global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(____reqTarget, isActive, ______isActiveAttributeProvider, typeof(bool?)));
                }
                if (____canUseDefaultUrlParameterFormatting)
                {
                    ____queryBuilder.AddFormattedPreEscapedKey("page", page, null);
                }
                else
                {
                    ____queryBuilder.AddPreEscapedKey("page", global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(____reqTarget, page, ______pageAttributeProvider, typeof(int)));
                }

                if (____canUseDefaultUrlParameterFormatting)
                {
                    ____queryBuilder.AddFormattedPreEscapedKey("pageSize", pageSize, null);
                }
                else
                {
                    ____queryBuilder.AddPreEscapedKey("pageSize", global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(____reqTarget, pageSize, ______pageSizeAttributeProvider, typeof(int)));
                }

                if (cursor is not null)
                {
                    ____queryBuilder.AddPreEscapedKey("cursor", ____canUseDefaultUrlParameterFormatting ? cursor : global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(____reqTarget, cursor, ______cursorAttributeProvider, typeof(string)));
                }
                if (sortBy is not null)
                {
                    ____queryBuilder.AddPreEscapedKey("sortBy", ____canUseDefaultUrlParameterFormatting ? sortBy : global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(____reqTarget, sortBy, ______sortByAttributeProvider, typeof(string)));
                }
                if (sortDirection is not null)
                {
                    ____queryBuilder.AddPreEscapedKey("sortDirection", ____canUseDefaultUrlParameterFormatting ? sortDirection : global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(____reqTarget, sortDirection, ______sortDirectionAttributeProvider, typeof(string)));
                }
                var ____httpRequestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(Client, ____queryBuilder.Build(), ____reqTarget.UrlResolution));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(____httpRequestMessage, ____reqTarget, typeof(global::SendMessageManagerFrontend.Services.IContactApi));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "GetContactsAsync");
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contacts");
                if (_settings.CaptureMethodArguments)
                {
                    global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[] { search, tag, isActive, page, pageSize, cursor, sortBy, sortDirection });
                }
                return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.ContactListResponse>, global::SendMessageManagerFrontend.Services.ContactListResponse>(Client, ____httpRequestMessage, ____reqTarget, true, true, false, global::System.Threading.CancellationToken.None);
            }

            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ContactDto>> GetContactAsync(global::System.Guid id)
            {
                var ____reqTarget = _settings;
                var ____canUseDefaultUrlParameterFormatting = global::RefitInternalGenerated.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____reqTarget);
                var ____httpRequestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(Client, !____canUseDefaultUrlParameterFormatting ? global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath("/api/v1/contacts/{id}", ____reqTarget.AllowUnmatchedRouteParameters, ((17, 21), global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(____reqTarget, id, global::RefitInternalGenerated.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))) : global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath("/api/v1/contacts/{id}", ____reqTarget.AllowUnmatchedRouteParameters, (17, 21), id, null), ____reqTarget.UrlResolution));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(____httpRequestMessage, ____reqTarget, typeof(global::SendMessageManagerFrontend.Services.IContactApi));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "GetContactAsync");
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contacts/{id}");
                if (_settings.CaptureMethodArguments)
                {
                    global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[] { id });
                }
                return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ContactDto>, global::SendMessageManagerFrontend.DTOs.ContactDto>(Client, ____httpRequestMessage, ____reqTarget, true, true, false, global::System.Threading.CancellationToken.None);
            }

            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<string>>> GetTagsAsync()
            {
                var ____reqTarget = _settings;
                var ____httpRequestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/contacts/tags", ____reqTarget.UrlResolution));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(____httpRequestMessage, ____reqTarget, typeof(global::SendMessageManagerFrontend.Services.IContactApi));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "GetTagsAsync");
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contacts/tags");
                if (_settings.CaptureMethodArguments)
                {
                    global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[]{ });
                }
                return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::System.Collections.Generic.List<string>>, global::System.Collections.Generic.List<string>>(Client, ____httpRequestMessage, ____reqTarget, true, true, false, global::System.Threading.CancellationToken.None);
            }

            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.SexualOrientationDto>>> GetSexualOrientationsAsync()
            {
                var ____reqTarget = _settings;
                var ____httpRequestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/sexual-orientations", ____reqTarget.UrlResolution));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(____httpRequestMessage, ____reqTarget, typeof(global::SendMessageManagerFrontend.Services.IContactApi));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "GetSexualOrientationsAsync");
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/sexual-orientations");
                if (_settings.CaptureMethodArguments)
                {
                    global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[]{ });
                }
                return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.SexualOrientationDto>>, global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.SexualOrientationDto>>(Client, ____httpRequestMessage, ____reqTarget, true, true, false, global::System.Threading.CancellationToken.None);
            }

            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ContactDto>> CreateContactAsync(global::SendMessageManagerFrontend.DTOs.CreateContactDto dto)
            {
                var ____reqTarget = _settings;
                var ____httpRequestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/contacts", ____reqTarget.UrlResolution));
                ____httpRequestMessage.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.DTOs.CreateContactDto>(____reqTarget, dto, global::Refit.BodySerializationMethod.Default, !____reqTarget.Buffered);
                ____httpRequestMessage.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CompressBodyContent(____httpRequestMessage.Content, ____reqTarget, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(____httpRequestMessage, ____reqTarget, typeof(global::SendMessageManagerFrontend.Services.IContactApi));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "CreateContactAsync");
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contacts");
                if (_settings.CaptureMethodArguments)
                {
                    global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[] { dto });
                }
                return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ContactDto>, global::SendMessageManagerFrontend.DTOs.ContactDto>(Client, ____httpRequestMessage, ____reqTarget, true, true, ____reqTarget.Buffered, global::System.Threading.CancellationToken.None);
            }

            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ContactDto>> UpdateContactAsync(global::System.Guid id, global::SendMessageManagerFrontend.DTOs.UpdateContactDto dto)
            {
                var ____reqTarget = _settings;
                var ____canUseDefaultUrlParameterFormatting = global::RefitInternalGenerated.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____reqTarget);
                var ____httpRequestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Put, global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(Client, !____canUseDefaultUrlParameterFormatting ? global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath("/api/v1/contacts/{id}", ____reqTarget.AllowUnmatchedRouteParameters, ((17, 21), global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(____reqTarget, id, global::RefitInternalGenerated.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))) : global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath("/api/v1/contacts/{id}", ____reqTarget.AllowUnmatchedRouteParameters, (17, 21), id, null), ____reqTarget.UrlResolution));
                ____httpRequestMessage.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.DTOs.UpdateContactDto>(____reqTarget, dto, global::Refit.BodySerializationMethod.Default, !____reqTarget.Buffered);
                ____httpRequestMessage.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CompressBodyContent(____httpRequestMessage.Content, ____reqTarget, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(____httpRequestMessage, ____reqTarget, typeof(global::SendMessageManagerFrontend.Services.IContactApi));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "UpdateContactAsync");
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contacts/{id}");
                if (_settings.CaptureMethodArguments)
                {
                    global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[] { id, dto });
                }
                return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ContactDto>, global::SendMessageManagerFrontend.DTOs.ContactDto>(Client, ____httpRequestMessage, ____reqTarget, true, true, ____reqTarget.Buffered, global::System.Threading.CancellationToken.None);
            }

            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.BulkImportResult>> CreateContactsBulkAsync(global::SendMessageManagerFrontend.DTOs.ImportContactsDto dto)
            {
                var ____reqTarget = _settings;
                var ____httpRequestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/contacts/bulk", ____reqTarget.UrlResolution));
                ____httpRequestMessage.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.DTOs.ImportContactsDto>(____reqTarget, dto, global::Refit.BodySerializationMethod.Default, !____reqTarget.Buffered);
                ____httpRequestMessage.Content = global::RefitInternalGenerated.GeneratedRequestRunner.CompressBodyContent(____httpRequestMessage.Content, ____reqTarget, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(____httpRequestMessage, ____reqTarget, typeof(global::SendMessageManagerFrontend.Services.IContactApi));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "CreateContactsBulkAsync");
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contacts/bulk");
                if (_settings.CaptureMethodArguments)
                {
                    global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[] { dto });
                }
                return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.BulkImportResult>, global::SendMessageManagerFrontend.Services.BulkImportResult>(Client, ____httpRequestMessage, ____reqTarget, true, true, ____reqTarget.Buffered, global::System.Threading.CancellationToken.None);
            }

            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.BulkImportResult>> ImportFromWhatsAppAsync()
            {
                var ____reqTarget = _settings;
                var ____httpRequestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/contacts/import-from-whatsapp", ____reqTarget.UrlResolution));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(____httpRequestMessage, ____reqTarget, typeof(global::SendMessageManagerFrontend.Services.IContactApi));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "ImportFromWhatsAppAsync");
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contacts/import-from-whatsapp");
                if (_settings.CaptureMethodArguments)
                {
                    global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[]{ });
                }
                return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.BulkImportResult>, global::SendMessageManagerFrontend.Services.BulkImportResult>(Client, ____httpRequestMessage, ____reqTarget, true, true, false, global::System.Threading.CancellationToken.None);
            }

            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.CsvImportResult>> ImportCsvAsync(global::Refit.StreamPart? file, bool hasHeader)
            {
                var ____reqTarget = _settings;
                var ____httpRequestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/contacts/import-csv", ____reqTarget.UrlResolution));
                var ____content = new global::System.Net.Http.MultipartFormDataContent("----MyGreatBoundary");
                if (file is not null)
                {
                    ____content.Add(((global::Refit.MultipartItem)file).ToContent(), ((global::Refit.MultipartItem)file).Name ?? "file", string.IsNullOrEmpty(((global::Refit.MultipartItem)file).FileName) ? "file" : ((global::Refit.MultipartItem)file).FileName!);
                }
                ____content.Add(global::RefitInternalGenerated.GeneratedRequestRunner.SerializeMultipartPart(____reqTarget, hasHeader, "hasHeader"), "hasHeader");
                ____httpRequestMessage.Content = ____content;
                global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(____httpRequestMessage, ____reqTarget, typeof(global::SendMessageManagerFrontend.Services.IContactApi));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "ImportCsvAsync");
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contacts/import-csv");
                if (_settings.CaptureMethodArguments)
                {
                    global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[] { file, hasHeader });
                }
                return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.CsvImportResult>, global::SendMessageManagerFrontend.Services.CsvImportResult>(Client, ____httpRequestMessage, ____reqTarget, true, true, false, global::System.Threading.CancellationToken.None);
            }

            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ContactDto>> ReactivateContactAsync(global::System.Guid id)
            {
                var ____reqTarget = _settings;
                var ____canUseDefaultUrlParameterFormatting = global::RefitInternalGenerated.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____reqTarget);
                var ____httpRequestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(Client, !____canUseDefaultUrlParameterFormatting ? global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath("/api/v1/contacts/{id}/reactivate", ____reqTarget.AllowUnmatchedRouteParameters, ((17, 21), global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(____reqTarget, id, global::RefitInternalGenerated.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))) : global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath("/api/v1/contacts/{id}/reactivate", ____reqTarget.AllowUnmatchedRouteParameters, (17, 21), id, null), ____reqTarget.UrlResolution));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(____httpRequestMessage, ____reqTarget, typeof(global::SendMessageManagerFrontend.Services.IContactApi));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "ReactivateContactAsync");
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contacts/{id}/reactivate");
                if (_settings.CaptureMethodArguments)
                {
                    global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[] { id });
                }
                return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.ContactDto>, global::SendMessageManagerFrontend.DTOs.ContactDto>(Client, ____httpRequestMessage, ____reqTarget, true, true, false, global::System.Threading.CancellationToken.None);
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("InterfaceStubGeneratorV2", "16.0.0.0")]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::RefitInternalGenerated.SendMessageManagerFrontend.PreserveAttribute]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private sealed partial class SendMessageManagerFrontendServicesIContactGroupApi : global::SendMessageManagerFrontend.Services.IContactGroupApi
        {
            readonly global::Refit.IRequestBuilder _requestBuilder;
            readonly global::Refit.RefitSettings _settings;

            public global::System.Net.Http.HttpClient Client {
                get;
            }

            public SendMessageManagerFrontendServicesIContactGroupApi(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                Client = client;
                _requestBuilder = requestBuilder;
                _settings = requestBuilder.Settings;
            }

            public SendMessageManagerFrontendServicesIContactGroupApi(global::System.Net.Http.HttpClient client, global::Refit.RefitSettings settings)
            {
                Client = client;
                _settings = settings;
            }

            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> RemoveContactFromGroupAsync(global::System.Guid id, global::System.Guid contactId)
            {
                var ____reqTarget = _settings;
                var ____canUseDefaultUrlParameterFormatting = global::RefitInternalGenerated.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____reqTarget);
                var ____httpRequestMessage = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Delete, global::RefitInternalGenerated.GeneratedRequestRunner.BuildRelativeUri(Client, global::RefitInternalGenerated.GeneratedRequestRunner.BuildRequestPath("/api/v1/contactgroups/{id}/contacts/{contactId}", ____reqTarget.AllowUnmatchedRouteParameters, ((22, 26), !____canUseDefaultUrlParameterFormatting ? global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(____reqTarget, id, global::RefitInternalGenerated.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)) : global::RefitInternalGenerated.GeneratedRequestRunner.FormatInvariant(id)), ((36, 47), !____canUseDefaultUrlParameterFormatting ? global::RefitInternalGenerated.GeneratedRequestRunner.FormatUrlParameter(____reqTarget, contactId, global::RefitInternalGenerated.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)) : global::RefitInternalGenerated.GeneratedRequestRunner.FormatInvariant(contactId))), ____reqTarget.UrlResolution));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddConfiguredRequestOptions(____httpRequestMessage, ____reqTarget, typeof(global::SendMessageManagerFrontend.Services.IContactGroupApi));
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodName, "RemoveContactFromGroupAsync");
                global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contactgroups/{id}/contacts/{contactId}");
                if (_settings.CaptureMethodArguments)
                {
                    global::RefitInternalGenerated.GeneratedRequestRunner.AddRequestProperty(____httpRequestMessage, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[] { id, contactId });
                }
                return global::RefitInternalGenerated.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ____httpRequestMessage, ____reqTarget, true, true, false, global::System.Threading.CancellationToken.None);
            }
        }
    }
}
#pragma warning restore
#pragma warning restore CS1591
#nullable restore
