/*
 * Implements four HTTP client interfaces (IMessageApi, IPhoneVerificationApi, IWhatsAppApi and
 * IForgotPasswordApi) as private sealed classes whose methods each build one HttpRequestMessage
 * for a fixed relative route and hand it to Refit's GeneratedRequestRunner.SendAsync, returning
 * its ApiResponse task. Every method follows the same order: read the settings, create the request
 * with a URI built from Client and the route, attach a serialized and compressed body when the
 * method takes an argument, apply configured options, then tag the request with its method name,
 * route template and, if enabled, its arguments. The HttpClient and RefitSettings are fixed when
 * an instance is constructed and are shared by all its calls; no method changes them. Warnings are
 * switched off for the client classes and restored before a small class-level marker attribute
 * declared at the end.
 */
#pragma warning disable
namespace Refit.Implementation
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics;
    using System.Net.Http;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;

    internal static partial class GeneratedSendMessageManagerFrontend
    {
        private sealed partial class SendMessageManagerFrontendServicesIMessageApi : global::SendMessageManagerFrontend.Services.IMessageApi
        {
            /// <summary>
            /// Sends dto as the body of a POST to the bulk-send route and types the response as
            /// BulkSendResult. The buffering flag appears twice: inverted in CreateBodyContent and
            /// as is in SendAsync, so both uses must change together.
            /// </summary>
            public Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.BulkSendResult>> SendBulkMessageAsync(global::SendMessageManagerFrontend.DTOs.SendBulkMessageDto dto)
            {
                // Reads the readonly field once into a local, and every later step in this call
                // uses that same settings instance.
                var settings = _settings;
                // The route is a literal with no placeholders, so no argument affects the URI.
                // BuildRelativeUri receives the client and settings.UrlResolution, so how the
                // route is joined onto the client's address is governed by that setting, not by
                // this method.
                var __httpRequestMessage_1 = new HttpRequestMessage(HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/messages/send-bulk", settings.UrlResolution));
                // Serializes dto with BodySerializationMethod.Default. The last argument is the
                // inverse of settings.Buffered: with Buffered false, true is passed here while
                // false is passed to SendAsync below.
                var __httpRequestMessage_1_content = global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.DTOs.SendBulkMessageDto>(settings, dto, global::Refit.BodySerializationMethod.Default, !settings.Buffered);
                __httpRequestMessage_1.Content = __httpRequestMessage_1_content;
                // Must run after Content is assigned, because it takes the current Content as
                // input and its return value replaces it. It is called with
                // default(RequestCompression) and CompressionLevel.Optimal; what that does to the
                // body is decided inside CompressBodyContent.
                __httpRequestMessage_1.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(__httpRequestMessage_1.Content, settings, default(global::Refit.RequestCompression), global::System.IO.Compression.CompressionLevel.Optimal);
                // Keyed on typeof(IMessageApi), so options configured for this interface are
                // applied to the request before it is sent.
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(__httpRequestMessage_1, settings, typeof(global::SendMessageManagerFrontend.Services.IMessageApi));
                // The method name and the route template are stored as string literals that
                // duplicate the method's name and the URI literal above. Renaming the method or
                // changing the route means editing these too, or anything that reads these request
                // properties sees stale values.
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodName, "SendBulkMessageAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/messages/send-bulk");
                // The argument array is allocated only when CaptureMethodArguments is on, and it
                // holds the parameters in declaration order, here just dto.
                if (settings.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[]{dto});
                }
                // Returns the task from SendAsync without awaiting it. The first type argument is
                // the declared return type and the second is the body type it wraps.
                // CancellationToken.None is passed because the method takes no token, so callers
                // cannot cancel a request through this interface.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.BulkSendResult>, global::SendMessageManagerFrontend.Services.BulkSendResult>(Client, __httpRequestMessage_1, settings, true, true, settings.Buffered, CancellationToken.None);
            }

            /// <summary>
            /// Each provider is static readonly, so it is built once when the class is initialized
            /// and shared by every instance. It pairs typeof(QueryAttribute) with one default
            /// QueryAttribute. All nine fields in this group are built identically and differ only
            /// in their names.
            /// </summary>
            static readonly global::System.Reflection.ICustomAttributeProvider ______pageAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object?[]{new global::Refit.QueryAttribute()});
            static readonly global::System.Reflection.ICustomAttributeProvider ______pageSizeAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object?[]{new global::Refit.QueryAttribute()});
            static readonly global::System.Reflection.ICustomAttributeProvider ______statusAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object?[]{new global::Refit.QueryAttribute()});
            static readonly global::System.Reflection.ICustomAttributeProvider ______directionAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object?[]{new global::Refit.QueryAttribute()});
            static readonly global::System.Reflection.ICustomAttributeProvider ______fromAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object?[]{new global::Refit.QueryAttribute()});
            static readonly global::System.Reflection.ICustomAttributeProvider ______toDateAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object?[]{new global::Refit.QueryAttribute()});
            static readonly global::System.Reflection.ICustomAttributeProvider ______cursorAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object?[]{new global::Refit.QueryAttribute()});
            static readonly global::System.Reflection.ICustomAttributeProvider ______sortByAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object?[]{new global::Refit.QueryAttribute()});
            static readonly global::System.Reflection.ICustomAttributeProvider ______sortDirectionAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object?[]{new global::Refit.QueryAttribute()});
        }

        /// <summary>
        /// EditorBrowsable(Never) hides the class from editor completion, DebuggerNonUserCode lets
        /// the debugger step over it, and ExcludeFromCodeCoverage keeps it out of coverage reports.
        /// Because the class is private, nested and sealed, outside code reaches it only as
        /// IPhoneVerificationApi.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("InterfaceStubGeneratorV2", "16.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Reflection.ObfuscationAttribute(Exclude = true)]
        [global::RefitInternalGenerated.SendMessageManagerFrontend.Preserve]
        [DebuggerNonUserCode]
        [ExcludeFromCodeCoverage]
        private sealed class SendMessageManagerFrontendServicesIPhoneVerificationApi : global::SendMessageManagerFrontend.Services.IPhoneVerificationApi
        {
            /// <summary>
            /// Assigned only by the request-builder constructor. The settings-only constructor
            /// leaves it null, which the nullable annotation permits.
            /// </summary>
            readonly global::Refit.IRequestBuilder? _requestBuilder;
            /// <summary>
            /// Assigned exactly once in each constructor, then copied into a local at the start of
            /// every request method.
            /// </summary>
            readonly global::Refit.RefitSettings _settings;
            /// <summary>
            /// Every request goes through this client. It is passed both to BuildRelativeUri, for
            /// the address, and to SendAsync, for the send.
            /// </summary>
            public HttpClient Client { get; }

            /// <summary>
            /// Settings come from requestBuilder.Settings, so passing a null requestBuilder throws
            /// a NullReferenceException here, before Client is usable.
            /// </summary>
            public SendMessageManagerFrontendServicesIPhoneVerificationApi(HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                Client = client;
                _requestBuilder = requestBuilder;
                _settings = requestBuilder.Settings;
            }

            /// <summary>
            /// Leaves _requestBuilder null. The request methods read only _settings and Client, so
            /// instances built either way send identical requests when given the same settings.
            /// </summary>
            public SendMessageManagerFrontendServicesIPhoneVerificationApi(HttpClient client, global::Refit.RefitSettings settings)
            {
                Client = client;
                _settings = settings;
            }

            /// <summary>
            /// A GET with no body: no Content is created and no compression step runs. SendAsync
            /// therefore receives a literal false in the buffering position instead of
            /// settings.Buffered.
            /// </summary>
            public Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.PhoneAvailabilityResponse>> IsAvailableAsync()
            {
                var settings = _settings;
                var __httpRequestMessage_1 = new HttpRequestMessage(HttpMethod.Get, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/phone-verification/available", settings.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(__httpRequestMessage_1, settings, typeof(global::SendMessageManagerFrontend.Services.IPhoneVerificationApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodName, "IsAvailableAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/phone-verification/available");
                if (settings.CaptureMethodArguments)
                {
                    // With no parameters, the captured arguments are an empty array rather than
                    // null, so code that reads the property still finds a zero-length array.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[]{});
                }
                // Deserializes the response as PhoneAvailabilityResponse inside an ApiResponse
                // wrapper. No token is accepted or forwarded.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.PhoneAvailabilityResponse>, global::SendMessageManagerFrontend.DTOs.PhoneAvailabilityResponse>(Client, __httpRequestMessage_1, settings, true, true, false, CancellationToken.None);
            }

            /// <summary>
            /// Posts request as the body. The response is typed as object, so the caller receives
            /// ApiResponse&lt;object&gt; with no specific content type.
            /// </summary>
            public Task<global::Refit.ApiResponse<object>> SendCodeAsync(global::SendMessageManagerFrontend.DTOs.SendPhoneCodeRequest request)
            {
                var settings = _settings;
                var __httpRequestMessage_1 = new HttpRequestMessage(HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/phone-verification/send-code", settings.UrlResolution));
                // Same serialization rule as the bulk send: Default method, and the inverse of
                // settings.Buffered as the last argument.
                var __httpRequestMessage_1_content = global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.DTOs.SendPhoneCodeRequest>(settings, request, global::Refit.BodySerializationMethod.Default, !settings.Buffered);
                __httpRequestMessage_1.Content = __httpRequestMessage_1_content;
                // Replaces the serialized content with the output of CompressBodyContent, which is
                // why it follows the assignment above it.
                __httpRequestMessage_1.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(__httpRequestMessage_1.Content, settings, default(global::Refit.RequestCompression), global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(__httpRequestMessage_1, settings, typeof(global::SendMessageManagerFrontend.Services.IPhoneVerificationApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodName, "SendCodeAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/phone-verification/send-code");
                if (settings.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[]{request});
                }
                // Passes settings.Buffered, the counterpart of the inverted flag used when the
                // body was created.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, __httpRequestMessage_1, settings, true, true, settings.Buffered, CancellationToken.None);
            }

            /// <summary>
            /// Same shape as SendCodeAsync in this class; only the route and the request type
            /// differ, and the response is again ApiResponse&lt;object&gt;.
            /// </summary>
            public Task<global::Refit.ApiResponse<object>> VerifyCodeAsync(global::SendMessageManagerFrontend.DTOs.VerifyPhoneCodeRequest request)
            {
                var settings = _settings;
                var __httpRequestMessage_1 = new HttpRequestMessage(HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/phone-verification/verify", settings.UrlResolution));
                var __httpRequestMessage_1_content = global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.DTOs.VerifyPhoneCodeRequest>(settings, request, global::Refit.BodySerializationMethod.Default, !settings.Buffered);
                __httpRequestMessage_1.Content = __httpRequestMessage_1_content;
                // Compression again follows content creation and overwrites Content with its
                // result.
                __httpRequestMessage_1.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(__httpRequestMessage_1.Content, settings, default(global::Refit.RequestCompression), global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(__httpRequestMessage_1, settings, typeof(global::SendMessageManagerFrontend.Services.IPhoneVerificationApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodName, "VerifyCodeAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/phone-verification/verify");
                if (settings.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[]{request});
                }
                // Returns SendAsync's task directly; any failure surfaces through that task or its
                // ApiResponse rather than through this method.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, __httpRequestMessage_1, settings, true, true, settings.Buffered, CancellationToken.None);
            }
        }

        /// <summary>
        /// Carries the same editor, debugger and coverage attributes as the other client classes,
        /// and is reachable only as IWhatsAppApi.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("InterfaceStubGeneratorV2", "16.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Reflection.ObfuscationAttribute(Exclude = true)]
        [global::RefitInternalGenerated.SendMessageManagerFrontend.Preserve]
        [DebuggerNonUserCode]
        [ExcludeFromCodeCoverage]
        private sealed class SendMessageManagerFrontendServicesIWhatsAppApi : global::SendMessageManagerFrontend.Services.IWhatsAppApi
        {
            /// <summary>
            /// Stays null when the settings-only constructor is used.
            /// </summary>
            readonly global::Refit.IRequestBuilder? _requestBuilder;
            readonly global::Refit.RefitSettings _settings;
            public HttpClient Client { get; }

            /// <summary>
            /// Reads requestBuilder.Settings right away, so the builder must be non-null and
            /// already hold its settings.
            /// </summary>
            public SendMessageManagerFrontendServicesIWhatsAppApi(HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                Client = client;
                _requestBuilder = requestBuilder;
                _settings = requestBuilder.Settings;
            }

            /// <summary>
            /// Takes the settings directly and does not store a request builder.
            /// </summary>
            public SendMessageManagerFrontendServicesIWhatsAppApi(HttpClient client, global::Refit.RefitSettings settings)
            {
                Client = client;
                _settings = settings;
            }

            /// <summary>
            /// A GET with no body that deserializes the reply as WhatsAppStatusResponse.
            /// ConnectAsync and ReconnectAsync return the same type.
            /// </summary>
            public Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WhatsAppStatusResponse>> GetStatusAsync()
            {
                var settings = _settings;
                var __httpRequestMessage_1 = new HttpRequestMessage(HttpMethod.Get, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/whatsapp/status", settings.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(__httpRequestMessage_1, settings, typeof(global::SendMessageManagerFrontend.Services.IWhatsAppApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodName, "GetStatusAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/whatsapp/status");
                if (settings.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[]{});
                }
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WhatsAppStatusResponse>, global::SendMessageManagerFrontend.Services.WhatsAppStatusResponse>(Client, __httpRequestMessage_1, settings, true, true, false, CancellationToken.None);
            }

            /// <summary>
            /// A POST with no body: Content is never set and CompressBodyContent is not called, so
            /// the request carries no content.
            /// </summary>
            public Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WhatsAppStatusResponse>> ConnectAsync()
            {
                var settings = _settings;
                var __httpRequestMessage_1 = new HttpRequestMessage(HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/whatsapp/connect", settings.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(__httpRequestMessage_1, settings, typeof(global::SendMessageManagerFrontend.Services.IWhatsAppApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodName, "ConnectAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/whatsapp/connect");
                if (settings.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[]{});
                }
                // Passes false for buffering, as every body-less method here does, and returns the
                // status type.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WhatsAppStatusResponse>, global::SendMessageManagerFrontend.Services.WhatsAppStatusResponse>(Client, __httpRequestMessage_1, settings, true, true, false, CancellationToken.None);
            }

            /// <summary>
            /// Identical to ConnectAsync except for the route and the method-name literal, so the
            /// two must be kept in step by hand.
            /// </summary>
            public Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WhatsAppStatusResponse>> ReconnectAsync()
            {
                var settings = _settings;
                var __httpRequestMessage_1 = new HttpRequestMessage(HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/whatsapp/reconnect", settings.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(__httpRequestMessage_1, settings, typeof(global::SendMessageManagerFrontend.Services.IWhatsAppApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodName, "ReconnectAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/whatsapp/reconnect");
                if (settings.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[]{});
                }
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WhatsAppStatusResponse>, global::SendMessageManagerFrontend.Services.WhatsAppStatusResponse>(Client, __httpRequestMessage_1, settings, true, true, false, CancellationToken.None);
            }

            /// <summary>
            /// A body-less POST whose reply is typed as object, unlike the connect calls, which
            /// return a status.
            /// </summary>
            public Task<global::Refit.ApiResponse<object>> DisconnectAsync()
            {
                var settings = _settings;
                var __httpRequestMessage_1 = new HttpRequestMessage(HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/whatsapp/disconnect", settings.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(__httpRequestMessage_1, settings, typeof(global::SendMessageManagerFrontend.Services.IWhatsAppApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodName, "DisconnectAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/whatsapp/disconnect");
                if (settings.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[]{});
                }
                // ApiResponse<object> is both the return type and the first type argument, and
                // object is the content type.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, __httpRequestMessage_1, settings, true, true, false, CancellationToken.None);
            }

            /// <summary>
            /// A POST with neither body nor parameters, so the request sends nothing beyond the
            /// route and configured options. The reply is deserialized as WebhookConfigResponse.
            /// </summary>
            public Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WebhookConfigResponse>> ConfigureWebhookAsync()
            {
                var settings = _settings;
                var __httpRequestMessage_1 = new HttpRequestMessage(HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/whatsapp/configure-webhook", settings.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(__httpRequestMessage_1, settings, typeof(global::SendMessageManagerFrontend.Services.IWhatsAppApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodName, "ConfigureWebhookAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/whatsapp/configure-webhook");
                if (settings.CaptureMethodArguments)
                {
                    // Captures an empty argument array, matching the empty parameter list.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[]{});
                }
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.WebhookConfigResponse>, global::SendMessageManagerFrontend.Services.WebhookConfigResponse>(Client, __httpRequestMessage_1, settings, true, true, false, CancellationToken.None);
            }
        }

        /// <summary>
        /// Its request and response types come from the Services namespace, not DTOs, unlike the
        /// phone verification client.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("InterfaceStubGeneratorV2", "16.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Reflection.ObfuscationAttribute(Exclude = true)]
        [global::RefitInternalGenerated.SendMessageManagerFrontend.Preserve]
        [DebuggerNonUserCode]
        [ExcludeFromCodeCoverage]
        private sealed class SendMessageManagerFrontendServicesIForgotPasswordApi : global::SendMessageManagerFrontend.Services.IForgotPasswordApi
        {
            /// <summary>
            /// Null unless the request-builder constructor ran.
            /// </summary>
            readonly global::Refit.IRequestBuilder? _requestBuilder;
            readonly global::Refit.RefitSettings _settings;
            public HttpClient Client { get; }

            /// <summary>
            /// Takes its settings from the builder, so later edits to the builder's settings object
            /// are visible here only if they mutate that same instance.
            /// </summary>
            public SendMessageManagerFrontendServicesIForgotPasswordApi(HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                Client = client;
                _requestBuilder = requestBuilder;
                _settings = requestBuilder.Settings;
            }

            /// <summary>
            /// Stores the given settings as they are, with no null check on either argument.
            /// </summary>
            public SendMessageManagerFrontendServicesIForgotPasswordApi(HttpClient client, global::Refit.RefitSettings settings)
            {
                Client = client;
                _settings = settings;
            }

            /// <summary>
            /// Shares its name with IPhoneVerificationApi.SendCodeAsync but posts to a different
            /// route, with different request and response types. The MethodName literal alone does
            /// not tell the two apart; the route template does.
            /// </summary>
            public Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.ForgotPasswordSendCodeResponse>> SendCodeAsync(global::SendMessageManagerFrontend.Services.ForgotPasswordSendCodeRequest request)
            {
                var settings = _settings;
                var __httpRequestMessage_1 = new HttpRequestMessage(HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/forgotpassword/send-code", settings.UrlResolution));
                // Serializes request with the Default method, and passes the inverse of
                // settings.Buffered.
                var __httpRequestMessage_1_content = global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.Services.ForgotPasswordSendCodeRequest>(settings, request, global::Refit.BodySerializationMethod.Default, !settings.Buffered);
                __httpRequestMessage_1.Content = __httpRequestMessage_1_content;
                __httpRequestMessage_1.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(__httpRequestMessage_1.Content, settings, default(global::Refit.RequestCompression), global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(__httpRequestMessage_1, settings, typeof(global::SendMessageManagerFrontend.Services.IForgotPasswordApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodName, "SendCodeAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/forgotpassword/send-code");
                if (settings.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[]{request});
                }
                // The reply is typed as ForgotPasswordSendCodeResponse, and settings.Buffered is
                // passed to match the body creation.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.ForgotPasswordSendCodeResponse>, global::SendMessageManagerFrontend.Services.ForgotPasswordSendCodeResponse>(Client, __httpRequestMessage_1, settings, true, true, settings.Buffered, CancellationToken.None);
            }

            /// <summary>
            /// Posts request to the verify-reset route and types the reply as
            /// ForgotPasswordResetResponse, following the same steps and order as every other
            /// body-carrying method.
            /// </summary>
            public Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.ForgotPasswordResetResponse>> VerifyAndResetAsync(global::SendMessageManagerFrontend.Services.ForgotPasswordResetRequest request)
            {
                var settings = _settings;
                var __httpRequestMessage_1 = new HttpRequestMessage(HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/forgotpassword/verify-reset", settings.UrlResolution));
                var __httpRequestMessage_1_content = global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.Services.ForgotPasswordResetRequest>(settings, request, global::Refit.BodySerializationMethod.Default, !settings.Buffered);
                __httpRequestMessage_1.Content = __httpRequestMessage_1_content;
                // Compression takes the freshly assigned Content and replaces it, so it must stay
                // after the assignment.
                __httpRequestMessage_1.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(__httpRequestMessage_1.Content, settings, default(global::Refit.RequestCompression), global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(__httpRequestMessage_1, settings, typeof(global::SendMessageManagerFrontend.Services.IForgotPasswordApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodName, "VerifyAndResetAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/forgotpassword/verify-reset");
                if (settings.CaptureMethodArguments)
                {
                    // Captures the single request argument when argument capture is enabled.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(__httpRequestMessage_1, global::Refit.HttpRequestMessageOptions.MethodArguments, new object[]{request});
                }
                // Passes no cancellation token, so a reset request runs until the client or its
                // handlers end it.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.Services.ForgotPasswordResetResponse>, global::SendMessageManagerFrontend.Services.ForgotPasswordResetResponse>(Client, __httpRequestMessage_1, settings, true, true, settings.Buffered, CancellationToken.None);
            }
        }
    }
}

#pragma warning restore
namespace Microsoft.Extensions.Validation.Embedded {
    using System;

    /// <summary>
    /// AttributeUsage limits this attribute to classes, so placing it on any other target is a
    /// compile error. AllowMultiple and Inherited are not set, so the defaults apply: one use per
    /// class, inherited by derived classes.
    /// </summary>
    [global::System.AttributeUsage(global::System.AttributeTargets.Class)]
    internal sealed class ValidatableTypeAttribute : global::System.Attribute
    {
        /// <summary>
        /// The attribute has no properties or state. Only its presence on a class carries
        /// information.
        /// </summary>
        public ValidatableTypeAttribute() { }
    }
}
