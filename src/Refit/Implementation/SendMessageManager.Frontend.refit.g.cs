#pragma warning disable

namespace Refit.Implementation
{
    internal static partial class GeneratedSendMessageManagerFrontend
    {
#nullable disable
        private sealed partial class SendMessageManagerFrontendServicesIAdminApi : global::SendMessageManagerFrontend.Services.IAdminApi
        {
                private static readonly global::System.Reflection.ICustomAttributeProvider ______userTimezoneOffsetMinutesAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______limitAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______pageAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______limitAttributeProvider0 = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______daysAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______daysAttributeProvider0 = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______daysAttributeProvider1 = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______userTimezoneOffsetMinutesAttributeProvider0 = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______dateValueAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______userTimezoneOffsetMinutesAttributeProvider1 = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______pageAttributeProvider0 = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______pageSizeAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______sortByAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______sortDirectionAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______pageAttributeProvider1 = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______pageSizeAttributeProvider0 = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______pageAttributeProvider2 = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______pageSizeAttributeProvider1 = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______fromAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______toDateAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______pageAttributeProvider3 = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______pageSizeAttributeProvider2 = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______fromAttributeProvider0 = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______toDateAttributeProvider0 = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______proxyIdAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______forceReconnectAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

                private static readonly global::System.Reflection.ICustomAttributeProvider ______bypassAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[] { new global::Refit.QueryAttribute() });

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> PromoteToAdminAsync(global::System.Guid userId)
            {
                var ______arguments = new object[] { userId };
                var ______rs = _settings;
                var ______defaultFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(______rs);
                string ______url;
                if (!______defaultFormatting)
                {
                    var ______segment = new global::System.ValueTuple<global::System.ValueTuple<int, int>, string>(new global::System.ValueTuple<int, int>(20, 28), global::Refit.GeneratedRequestRunner.FormatUrlParameter(______rs, userId, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)));
                    ______url = global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/admin/users/{userId}/promote", ______rs.AllowUnmatchedRouteParameters, new global::System.ReadOnlySpan<global::System.ValueTuple<global::System.ValueTuple<int, int>, string>>(in ______segment));
                }
                else
                {
                    ______url = global::Refit.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/admin/users/{userId}/promote", ______rs.AllowUnmatchedRouteParameters, new global::System.ValueTuple<int, int>(20, 28), userId, null);
                }
                var ______req = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, ______url, ______rs.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(______req, ______rs, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodName, "PromoteToAdminAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/users/{userId}/promote");
                if (______rs.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodArguments, ______arguments);
                }
                
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ______req, ______rs, true, true, false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> DemoteFromAdminAsync(global::System.Guid userId)
            {
                var ______arguments = new object[] { userId };
                var ______rs = _settings;
                var ______defaultFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(______rs);
                string ______url;
                if (!______defaultFormatting)
                {
                    var ______segment = new global::System.ValueTuple<global::System.ValueTuple<int, int>, string>(new global::System.ValueTuple<int, int>(20, 28), global::Refit.GeneratedRequestRunner.FormatUrlParameter(______rs, userId, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)));
                    ______url = global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/admin/users/{userId}/demote", ______rs.AllowUnmatchedRouteParameters, new global::System.ReadOnlySpan<global::System.ValueTuple<global::System.ValueTuple<int, int>, string>>(in ______segment));
                }
                else
                {
                    ______url = global::Refit.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/admin/users/{userId}/demote", ______rs.AllowUnmatchedRouteParameters, new global::System.ValueTuple<int, int>(20, 28), userId, null);
                }
                var ______req = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, ______url, ______rs.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(______req, ______rs, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodName, "DemoteFromAdminAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/users/{userId}/demote");
                if (______rs.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodArguments, ______arguments);
                }
                
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ______req, ______rs, true, true, false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> RequeueJobAsync(string jobId)
            {
                var ______arguments = new object[] { jobId };
                var ______rs = _settings;
                var ______defaultFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(______rs);
                var ______segment = new global::System.ValueTuple<global::System.ValueTuple<int, int>, string>(new global::System.ValueTuple<int, int>(28, 35), ______defaultFormatting ? jobId : global::Refit.GeneratedRequestRunner.FormatUrlParameter(______rs, jobId, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(string)));
                var ______url = global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/admin/hangfire/jobs/{jobId}/requeue", ______rs.AllowUnmatchedRouteParameters, new global::System.ReadOnlySpan<global::System.ValueTuple<global::System.ValueTuple<int, int>, string>>(in ______segment));
                var ______req = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, ______url, ______rs.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(______req, ______rs, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodName, "RequeueJobAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/hangfire/jobs/{jobId}/requeue");
                if (______rs.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodArguments, ______arguments);
                }
                
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ______req, ______rs, true, true, false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> ToggleProxyAsync(global::SendMessageManagerFrontend.Services.ProxyToggleRequest request)
            {
                var ______arguments = new object[] { request };
                var ______rs = _settings;
                var ______req = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/admin/proxy/toggle", ______rs.UrlResolution));
                ______req.Content = global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.Services.ProxyToggleRequest>(______rs, request, global::Refit.BodySerializationMethod.Default, !______rs.Buffered);
                ______req.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(______req.Content, ______rs, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(______req, ______rs, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodName, "ToggleProxyAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/proxy/toggle");
                if (______rs.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodArguments, ______arguments);
                }
                
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ______req, ______rs, true, true, ______rs.Buffered, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> RefreshWebshareProxyListAsync()
            {
                var ______arguments = global::System.Array.Empty<object>();
                var ______rs = _settings;
                var ______req = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/admin/proxy/webshare/refresh", ______rs.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(______req, ______rs, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodName, "RefreshWebshareProxyListAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/proxy/webshare/refresh");
                if (______rs.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodArguments, ______arguments);
                }
                
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ______req, ______rs, true, true, false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.ReassignProxyResponseDto>> ReassignProxyAsync(string instanceName, global::System.Guid proxyId, bool forceReconnect)
            {
                var ______arguments = new object[] { instanceName, proxyId, forceReconnect };
                var ______rs = _settings;
                var ______defaultFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(______rs);
                var ______segment = new global::System.ValueTuple<global::System.ValueTuple<int, int>, string>(new global::System.ValueTuple<int, int>(35, 49), ______defaultFormatting ? instanceName : global::Refit.GeneratedRequestRunner.FormatUrlParameter(______rs, instanceName, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(string)));
                var ______qp = new global::Refit.GeneratedQueryStringBuilder(global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/admin/proxy/reassign-proxy/{instanceName}", ______rs.AllowUnmatchedRouteParameters, new global::System.ReadOnlySpan<global::System.ValueTuple<global::System.ValueTuple<int, int>, string>>(in ______segment)), false);
                if (______defaultFormatting)
                {
                    ______qp.AddFormattedPreEscapedKey<global::System.Guid>("proxyId", proxyId, null, false);
                }
                else
                {
                    ______qp.AddPreEscapedKey("proxyId", global::Refit.GeneratedRequestRunner.FormatUrlParameter(______rs, proxyId, ______proxyIdAttributeProvider, typeof(global::System.Guid)), false);
                }
                ______qp.AddPreEscapedKey("forceReconnect", ______defaultFormatting
                        ? forceReconnect.ToString()
                        : global::Refit.GeneratedRequestRunner.FormatUrlParameter(______rs, forceReconnect, ______forceReconnectAttributeProvider, typeof(bool)), false);
                var ______req = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, ______qp.Build(), ______rs.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(______req, ______rs, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodName, "ReassignProxyAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/proxy/reassign-proxy/{instanceName}");
                if (______rs.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodArguments, ______arguments);
                }
                
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.ReassignProxyResponseDto>, global::SendMessageManagerFrontend.Services.ReassignProxyResponseDto>(Client, ______req, ______rs, true, true, false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> ForceProxyRotationAsync(string instanceName, bool bypass)
            {
                var ______arguments = new object[] { instanceName, bypass };
                var ______rs = _settings;
                var ______defaultFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(______rs);
                var ______segment = new global::System.ValueTuple<global::System.ValueTuple<int, int>, string>(new global::System.ValueTuple<int, int>(35, 49), ______defaultFormatting ? instanceName : global::Refit.GeneratedRequestRunner.FormatUrlParameter(______rs, instanceName, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(string)));
                var ______qp = new global::Refit.GeneratedQueryStringBuilder(global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/admin/proxy/force-rotation/{instanceName}", ______rs.AllowUnmatchedRouteParameters, new global::System.ReadOnlySpan<global::System.ValueTuple<global::System.ValueTuple<int, int>, string>>(in ______segment)), false);
                ______qp.AddPreEscapedKey("bypass", ______defaultFormatting
                        ? bypass.ToString()
                        : global::Refit.GeneratedRequestRunner.FormatUrlParameter(______rs, bypass, ______bypassAttributeProvider, typeof(bool)), false);
                var ______req = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, ______qp.Build(), ______rs.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(______req, ______rs, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodName, "ForceProxyRotationAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/proxy/force-rotation/{instanceName}");
                if (______rs.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodArguments, ______arguments);
                }
                
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ______req, ______rs, true, true, false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WebshareAllocationResultDto>> AllocateCountriesAsync()
            {
                var ______arguments = global::System.Array.Empty<object>();
                var ______rs = _settings;
                var ______req = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/admin/proxy/allocate-countries", ______rs.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(______req, ______rs, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodName, "AllocateCountriesAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/proxy/allocate-countries");
                if (______rs.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodArguments, ______arguments);
                }
                
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WebshareAllocationResultDto>, global::SendMessageManagerFrontend.Services.WebshareAllocationResultDto>(Client, ______req, ______rs, true, true, false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WhatsAppStatusResponse>> ConnectSystemNotifierAsync()
            {
                var ______arguments = global::System.Array.Empty<object>();
                var ______rs = _settings;
                var ______req = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/admin/system-notifier/connect", ______rs.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(______req, ______rs, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodName, "ConnectSystemNotifierAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/system-notifier/connect");
                if (______rs.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodArguments, ______arguments);
                }
                
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WhatsAppStatusResponse>, global::SendMessageManagerFrontend.Services.WhatsAppStatusResponse>(Client, ______req, ______rs, true, true, false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<object>> DisconnectSystemNotifierAsync()
            {
                var ______arguments = global::System.Array.Empty<object>();
                var ______rs = _settings;
                var ______req = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/admin/system-notifier/disconnect", ______rs.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(______req, ______rs, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodName, "DisconnectSystemNotifierAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/system-notifier/disconnect");
                if (______rs.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodArguments, ______arguments);
                }
                
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ______req, ______rs, true, true, false, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.ProxyCountryConfigDto>> UpdateProxyCountryConfigAsync(global::System.Guid id, global::SendMessageManagerFrontend.Services.ProxyCountryConfigRequestDto request)
            {
                var ______arguments = new object[] { id, request };
                var ______rs = _settings;
                var ______defaultFormatting = global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(______rs);
                string ______url;
                if (!______defaultFormatting)
                {
                    var ______segment = new global::System.ValueTuple<global::System.ValueTuple<int, int>, string>(new global::System.ValueTuple<int, int>(30, 34), global::Refit.GeneratedRequestRunner.FormatUrlParameter(______rs, id, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)));
                    ______url = global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/admin/proxy/countries/{id}", ______rs.AllowUnmatchedRouteParameters, new global::System.ReadOnlySpan<global::System.ValueTuple<global::System.ValueTuple<int, int>, string>>(in ______segment));
                }
                else
                {
                    ______url = global::Refit.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/admin/proxy/countries/{id}", ______rs.AllowUnmatchedRouteParameters, new global::System.ValueTuple<int, int>(30, 34), id, null);
                }
                var ______req = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Put, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, ______url, ______rs.UrlResolution));
                ______req.Content = global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.Services.ProxyCountryConfigRequestDto>(______rs, request, global::Refit.BodySerializationMethod.Default, !______rs.Buffered);
                ______req.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(______req.Content, ______rs, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(______req, ______rs, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodName, "UpdateProxyCountryConfigAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/proxy/countries/{id}");
                if (______rs.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodArguments, ______arguments);
                }
                
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.ProxyCountryConfigDto>, global::SendMessageManagerFrontend.Services.ProxyCountryConfigDto>(Client, ______req, ______rs, true, true, ______rs.Buffered, global::System.Threading.CancellationToken.None);
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<bool>> SetInviteOnlyAsync(object payload)
            {
                var ______arguments = new object[] { payload };
                var ______rs = _settings;
                var ______req = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Put, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/admin/settings/invite-only", ______rs.UrlResolution));
                ______req.Content = global::Refit.GeneratedRequestRunner.CreateBodyContent<object>(______rs, payload /* payload */, global::Refit.BodySerializationMethod.Default, !______rs.Buffered);
                ______req.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(______req.Content, ______rs, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(______req, ______rs, typeof(global::SendMessageManagerFrontend.Services.IAdminApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodName, "SetInviteOnlyAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/admin/settings/invite-only");
                if (______rs.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(______req, global::Refit.HttpRequestMessageOptions.MethodArguments, ______arguments);
                }
                
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<bool>, bool>(Client, ______req, ______rs, true, true, ______rs.Buffered, global::System.Threading.CancellationToken.None);
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("InterfaceStubGeneratorV2", "16.0.0.0")]
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::RefitInternalGenerated.SendMessageManagerFrontend.Preserve]
        [global::System.Reflection.Obfuscation(Exclude = true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        private sealed partial class SendMessageManagerFrontendServicesIAppointmentApi : global::SendMessageManagerFrontend.Services.IAppointmentApi
        {
            private readonly global::Refit.IRequestBuilder _requestBuilder;
            private readonly global::Refit.RefitSettings _settings;
            public global::System.Net.Http.HttpClient Client { get; }
            public SendMessageManagerFrontendServicesIAppointmentApi(global::System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                Client = client;
                _requestBuilder = requestBuilder;
                _settings = requestBuilder.Settings;
            }
            public SendMessageManagerFrontendServicesIAppointmentApi(global::System.Net.Http.HttpClient client, global::Refit.RefitSettings settings)
            {
                Client = client;
                _settings = settings;
            }
        }
#nullable restore
#pragma warning restore
    }
}

#pragma warning restore
