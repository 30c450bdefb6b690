/*
 * Implements three client interfaces (auth and user preferences, billing, and contacts) by turning
 * each interface method into one HttpRequestMessage sent over the instance's HttpClient. Every
 * method runs the same sequence: copy the instance's RefitSettings into a local, build the
 * relative URI (filling a route placeholder from a Guid argument where the path has one), attach a
 * serialized body when the method takes a request object, stamp configured options plus the method
 * name, path template and optionally the arguments onto the request, then hand it to
 * GeneratedRequestRunner.SendAsync. Results come back as ApiResponse<T>, with object as T when no
 * typed payload is declared. No method takes a cancellation token, so each passes
 * CancellationToken.None.
 */
namespace Refit.Implementation {
    using global::System;
    using global::System.IO;
    using global::System.Net;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Collections.Generic;
    using global::System.Net.Http;
    using global::System.Reflection;
    using global::System.Threading.Tasks;
    using global::Refit;
    using SendMessageManagerFrontend.DTOs;
    using SendMessageManagerFrontend.Services;

#pragma warning disable
    internal static partial class GeneratedSendMessageManagerFrontend
    {
    #pragma warning disable
        sealed partial class SendMessageManagerFrontendServicesIAuthApi : global::SendMessageManagerFrontend.Services.IAuthApi
        {
            /// <inheritdoc />
            public Task<global::Refit.ApiResponse<object>> AcceptTermsAsync(global::SendMessageManagerFrontend.DTOs.AcceptLegalDocumentsRequest request)
            {
                // Reads the settings field once into a local so that URL resolution, body
                // creation, option stamping and sending within this call all use the same
                // RefitSettings instance.
                var ____settings = _settings;
                // POST to a literal path with no route placeholders, so the template goes straight
                // to BuildRelativeUri, which combines it with Client according to
                // settings.UrlResolution instead of running a path-building step.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/tos/accept", ____settings.UrlResolution));
                // Serializes request with the default body serialization method; the last argument
                // is the negation of settings.Buffered, so Buffered true passes false and Buffered
                // false passes true.
                ____request.Content = global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.DTOs.AcceptLegalDocumentsRequest>(____settings, request, global::Refit.BodySerializationMethod.Default, !____settings.Buffered);
                // Reads the content assigned on the previous line, so body creation must run
                // first; RequestCompression.None is requested for this method, and whatever
                // content CompressBodyContent returns replaces the original body.
                ____request.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(____request.Content, ____settings, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                // Applies the options configured in the settings, passing the declaring interface
                // type IAuthApi alongside them; every method in this class passes the same type.
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IAuthApi));
                // Records the interface method name on the request's properties, so anything that
                // later inspects the HttpRequestMessage can tell which method produced it.
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "AcceptTermsAsync");
                // Stores the path template as written; this template has no placeholders, so it
                // equals the path actually requested.
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/tos/accept");
                // Arguments are attached only when the settings opt in; otherwise no array is
                // allocated and the property is never set.
                if (____settings.CaptureMethodArguments)
                {
                    // Arguments are captured in declaration order; this method has one, the
                    // request body object, stored by reference.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[]{request});
                }
                // Sends through Client and yields ApiResponse<object>, since no typed payload is
                // declared; methods that send a body pass settings.Buffered as the sixth argument,
                // while the body-less methods pass false.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ____request, ____settings, true, true, ____settings.Buffered, global::System.Threading.CancellationToken.None);
            }
        
            /// <inheritdoc />
            public Task<global::Refit.ApiResponse<object>> ScheduleDeletionAsync()
            {
                // Same settings snapshot as the other methods; this method has no parameters, so
                // there is no body step and the captured argument array below is empty.
                var ____settings = _settings;
                // POST to the account deletion path with no content attached; unlike
                // AcceptTermsAsync, no body creation or compression step runs here.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/tos/account/delete", ____settings.UrlResolution));
                // Option stamping still happens even without a body, so configured options reach
                // body-less requests too.
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IAuthApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "ScheduleDeletionAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/tos/account/delete");
                if (____settings.CaptureMethodArguments)
                {
                    // Captures an empty array because the method takes no parameters; the property
                    // is still set whenever capture is enabled.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[]{});
                }
                // The sixth argument is the literal false rather than settings.Buffered, matching
                // the other methods that send no body.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ____request, ____settings, true, true, false, global::System.Threading.CancellationToken.None);
            }
        
            /// <inheritdoc />
            public Task<global::Refit.ApiResponse<object>> CancelDeletionAsync()
            {
                // Same sequence as ScheduleDeletionAsync: a body-less POST that differs only in
                // its path and the recorded method name.
                var ____settings = _settings;
                // The path is a literal with no placeholders, so no route-formatting branch is
                // needed.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/tos/account/cancel-deletion", ____settings.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IAuthApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "CancelDeletionAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/tos/account/cancel-deletion");
                if (____settings.CaptureMethodArguments)
                {
                    // Empty argument array, as for every parameterless method in this document.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[]{});
                }
                // CancellationToken.None means a caller cannot abort this request through this
                // method; the only time limit is whatever Client itself applies.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ____request, ____settings, true, true, false, global::System.Threading.CancellationToken.None);
            }
        
            /// <inheritdoc />
            public Task<global::Refit.ApiResponse<object>> UpdateTimeZoneAsync(global::SendMessageManagerFrontend.Services.UpdateTimeZoneRequest request)
            {
                // Starts the group of four preference updates, all PUT with a JSON-style body
                // built the same way; only the path, request type and recorded name change.
                var ____settings = _settings;
                // PUT rather than POST; the three preference methods after this one use the same
                // verb against their own paths.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Put, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/user-preferences/timezone", ____settings.UrlResolution));
                // The body type here comes from the Services namespace rather than DTOs;
                // serialization is chosen by the generic argument and
                // BodySerializationMethod.Default, so the namespace makes no difference to how it
                // is sent.
                ____request.Content = global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.Services.UpdateTimeZoneRequest>(____settings, request, global::Refit.BodySerializationMethod.Default, !____settings.Buffered);
                // Must follow body creation, since it reads and replaces the content just
                // assigned.
                ____request.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(____request.Content, ____settings, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IAuthApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "UpdateTimeZoneAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/user-preferences/timezone");
                if (____settings.CaptureMethodArguments)
                {
                    // One captured argument, the request object.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[]{request});
                }
                // Passes settings.Buffered through because a body is sent, the same choice made by
                // every body-carrying method here.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ____request, ____settings, true, true, ____settings.Buffered, global::System.Threading.CancellationToken.None);
            }
        
            /// <inheritdoc />
            public Task<global::Refit.ApiResponse<object>> UpdateThemeAsync(global::SendMessageManagerFrontend.Services.UpdateThemeRequest request)
            {
                // Theme update: same pattern as UpdateTimeZoneAsync with its own path and request
                // type.
                var ____settings = _settings;
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Put, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/user-preferences/theme", ____settings.UrlResolution));
                // The body's buffering flag again comes from the inverse of settings.Buffered, so
                // it tracks the same setting that SendAsync receives below.
                ____request.Content = global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.Services.UpdateThemeRequest>(____settings, request, global::Refit.BodySerializationMethod.Default, !____settings.Buffered);
                // No compression is requested for this method; the settings are handed over as
                // well, so CompressBodyContent decides with both in view.
                ____request.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(____request.Content, ____settings, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IAuthApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "UpdateThemeAsync");
                // The recorded template is the literal path, as there are no placeholders.
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/user-preferences/theme");
                if (____settings.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[]{request});
                }
                // Returns ApiResponse<object>; callers inspect the wrapper for status rather than
                // a typed result.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ____request, ____settings, true, true, ____settings.Buffered, global::System.Threading.CancellationToken.None);
            }
        
            /// <inheritdoc />
            public Task<global::Refit.ApiResponse<object>> UpdateAvatarAsync(global::SendMessageManagerFrontend.Services.UpdateAvatarRequest request)
            {
                // Avatar update: same PUT-with-body sequence as the other preference methods.
                var ____settings = _settings;
                // Literal path, so BuildRelativeUri is the only URI step.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Put, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/user-preferences/avatar", ____settings.UrlResolution));
                ____request.Content = global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.Services.UpdateAvatarRequest>(____settings, request, global::Refit.BodySerializationMethod.Default, !____settings.Buffered);
                ____request.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(____request.Content, ____settings, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IAuthApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "UpdateAvatarAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/user-preferences/avatar");
                if (____settings.CaptureMethodArguments)
                {
                    // Captures the request object only when argument capture is enabled.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[]{request});
                }
                // Same send call as the other preference updates, including settings.Buffered as
                // the sixth argument.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ____request, ____settings, true, true, ____settings.Buffered, global::System.Threading.CancellationToken.None);
            }
        
            /// <inheritdoc />
            public Task<global::Refit.ApiResponse<object>> UpdateNameAsync(global::SendMessageManagerFrontend.Services.UpdateNameRequest request)
            {
                // Name update: last of the four PUT preference methods, identical in shape to the
                // others.
                var ____settings = _settings;
                // PUT to the name preference path; no route values are filled in.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Put, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/user-preferences/name", ____settings.UrlResolution));
                ____request.Content = global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.Services.UpdateNameRequest>(____settings, request, global::Refit.BodySerializationMethod.Default, !____settings.Buffered);
                ____request.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(____request.Content, ____settings, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IAuthApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "UpdateNameAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/user-preferences/name");
                if (____settings.CaptureMethodArguments)
                {
                    // One captured argument, in declaration order.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[]{request});
                }
                // Sends and returns ApiResponse<object>, with no cancellation token available to
                // the caller.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ____request, ____settings, true, true, ____settings.Buffered, global::System.Threading.CancellationToken.None);
            }
            private static readonly global::System.Reflection.ICustomAttributeProvider ______freshAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[]{new global::Refit.QueryAttribute()});
            private static readonly global::System.Reflection.ICustomAttributeProvider ______redirectUriAttributeProvider = new global::Refit.GeneratedSingleTypeParameterAttributeProvider(typeof(global::Refit.QueryAttribute), new object[]{new global::Refit.QueryAttribute()});
        }
        /// <summary>
        /// Billing client covering subscriptions and payment methods; it holds the HttpClient and
        /// settings that every method reads, and three of its methods fill a {subscriptionId} route
        /// placeholder from a Guid before sending.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("InterfaceStubGeneratorV2", "16.0.0.0")]
    #pragma warning disable
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::RefitInternalGenerated.SendMessageManagerFrontend.PreserveAttribute]
        [global::System.Reflection.ObfuscationAttribute(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        sealed class SendMessageManagerFrontendServicesIBillingApi : global::SendMessageManagerFrontend.Services.IBillingApi
        {
            /// <summary>
            /// Assigned only by the constructor that takes an IRequestBuilder; the settings-only
            /// constructor does not set it.
            /// </summary>
            private readonly global::Refit.IRequestBuilder _requestBuilder;
            /// <summary>
            /// Read at the start of every method; readonly, so an instance keeps one settings
            /// object for its whole lifetime.
            /// </summary>
            private readonly global::Refit.RefitSettings _settings;
            /// <summary>
            /// The HttpClient used both to resolve each relative URI and to send every request.
            /// </summary>
            public System.Net.Http.HttpClient Client { get; }
            /// <summary>
            /// Takes the settings from requestBuilder.Settings, so the stored builder and settings
            /// stay consistent for this instance.
            /// </summary>
            public SendMessageManagerFrontendServicesIBillingApi(System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                this.Client = client;
                this._requestBuilder = requestBuilder;
                this._settings = requestBuilder.Settings;
            }
        
            /// <summary>
            /// Builds the client from settings alone, without a request builder.
            /// </summary>
            public SendMessageManagerFrontendServicesIBillingApi(System.Net.Http.HttpClient client, global::Refit.RefitSettings settings)
            {
                this.Client = client;
                this._settings = settings;
            }

            /// <inheritdoc />
            public Task<global::Refit.ApiResponse<object>> CancelSubscriptionAsync(global::System.Guid subscriptionId)
            {
                // Snapshot of the settings used by both URL branches below and the rest of the
                // call.
                var ____settings = _settings;
                global::System.Net.Http.HttpRequestMessage ____request;
                // With non-default URL parameter formatting the Guid is formatted through the
                // settings first; with the default formatting the generic branch below passes the
                // raw Guid instead.
                if (!global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings))
                {
                    // Each segment is (Start, End, Value) over the template: {subscriptionId}
                    // starts at index 30, right after the 30 characters of
                    // /api/v1/billing/subscriptions/, and its 16 characters end at 46, so indexes
                    // 30 to 45 are replaced by the formatted Guid.
                    ReadOnlySpan<(int Start, int End, string Value)> ____segments = [
                        (30, 46, global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settings, subscriptionId, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))
                    ];
                    // DELETE to the path built from the template and the segment span;
                    // AllowUnmatchedRouteParameters is passed through to BuildRequestPath
                    // unchanged.
                    ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Delete, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/billing/subscriptions/{subscriptionId}", ____settings.AllowUnmatchedRouteParameters, in ____segments), ____settings.UrlResolution));
                }
                else
                {
                    // Default-formatting branch: the same (30, 46) range with the Guid value
                    // itself, typed as Guid, so no segment array or FormatUrlParameter call is
                    // made.
                    ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Delete, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, global::Refit.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/billing/subscriptions/{subscriptionId}", ____settings.AllowUnmatchedRouteParameters, (30, 46), subscriptionId), ____settings.UrlResolution));
                }
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IBillingApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "CancelSubscriptionAsync");
                // The template keeps {subscriptionId} unfilled, so the recorded value is the same
                // for every id.
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/billing/subscriptions/{subscriptionId}");
                if (____settings.CaptureMethodArguments)
                {
                    // Captures the Guid boxed into the object array.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[]{subscriptionId});
                }
                // Body-less, so the sixth argument is false; the result is ApiResponse<object>.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ____request, ____settings, true, true, false, global::System.Threading.CancellationToken.None);
            }
        
            /// <inheritdoc />
            public Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.BillingPaymentMethodDto>>> GetPaymentMethodsAsync()
            {
                // GET with no parameters, so there is no route formatting, no body and an empty
                // capture array.
                var ____settings = _settings;
                // Literal path; BuildRelativeUri is the only URI step.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/billing/payment-methods", ____settings.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IBillingApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "GetPaymentMethodsAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/billing/payment-methods");
                if (____settings.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[]{});
                }
                // The first type argument is the wrapper and the second the payload, so the
                // response is read as a List<BillingPaymentMethodDto> inside ApiResponse.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.BillingPaymentMethodDto>>, global::System.Collections.Generic.List<global::SendMessageManagerFrontend.DTOs.BillingPaymentMethodDto>>(Client, ____request, ____settings, true, true, false, global::System.Threading.CancellationToken.None);
            }
        
            /// <inheritdoc />
            public Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.BillingSubscriptionDto>> GetCurrentSubscriptionAsync()
            {
                // Same GET shape as GetPaymentMethodsAsync, returning a single subscription.
                var ____settings = _settings;
                // The path ends in the literal segment current, not a placeholder, so no
                // formatting branch is needed.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Get, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/billing/subscriptions/current", ____settings.UrlResolution));
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IBillingApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "GetCurrentSubscriptionAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/billing/subscriptions/current");
                if (____settings.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[]{});
                }
                // Yields ApiResponse<BillingSubscriptionDto>, passing false for the sixth argument
                // as the other body-less calls do.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.BillingSubscriptionDto>, global::SendMessageManagerFrontend.DTOs.BillingSubscriptionDto>(Client, ____request, ____settings, true, true, false, global::System.Threading.CancellationToken.None);
            }
        
            /// <inheritdoc />
            public Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.BillingCheckoutDto>> StartSubscriptionAsync(global::SendMessageManagerFrontend.DTOs.StartBillingSubscriptionDto request)
            {
                // POST that creates a subscription from a request body and returns checkout data.
                var ____settings = _settings;
                // Literal collection path, the same prefix CancelSubscriptionAsync extends with
                // {subscriptionId}.
                var ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, "/api/v1/billing/subscriptions", ____settings.UrlResolution));
                // Serializes StartBillingSubscriptionDto with the default method; the buffering
                // flag is the inverse of settings.Buffered.
                ____request.Content = global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.DTOs.StartBillingSubscriptionDto>(____settings, request, global::Refit.BodySerializationMethod.Default, !____settings.Buffered);
                // Must run after body creation, as it reads and replaces that content.
                ____request.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(____request.Content, ____settings, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IBillingApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "StartSubscriptionAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/billing/subscriptions");
                if (____settings.CaptureMethodArguments)
                {
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[]{request});
                }
                // Returns ApiResponse<BillingCheckoutDto>, passing settings.Buffered because a
                // body is sent.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.BillingCheckoutDto>, global::SendMessageManagerFrontend.DTOs.BillingCheckoutDto>(Client, ____request, ____settings, true, true, ____settings.Buffered, global::System.Threading.CancellationToken.None);
            }
        
            /// <inheritdoc />
            public Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.BillingPlanChangeDto>> PreviewPlanChangeAsync(global::System.Guid subscriptionId, global::SendMessageManagerFrontend.DTOs.ChangeBillingPlanDto request)
            {
                // Combines a route value and a body: the path is built first in one of two
                // branches, then the body is attached to whichever request was created.
                var ____settings = _settings;
                global::System.Net.Http.HttpRequestMessage ____request;
                // Same formatting choice as CancelSubscriptionAsync: settings-based formatting
                // into a segment array, or the raw Guid on the default path.
                if (!global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings))
                {
                    // Same (30, 46) range as CancelSubscriptionAsync because the prefix up to
                    // {subscriptionId} is identical; the suffix /plan-change/preview after index
                    // 46 is kept unchanged.
                    ReadOnlySpan<(int Start, int End, string Value)> ____segments = [
                        (30, 46, global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settings, subscriptionId, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))
                    ];
                    // POST, not DELETE, to the preview path built from the template and segments.
                    ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/billing/subscriptions/{subscriptionId}/plan-change/preview", ____settings.AllowUnmatchedRouteParameters, in ____segments), ____settings.UrlResolution));
                }
                else
                {
                    // Default branch with the raw Guid and the same (30, 46) range.
                    ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, global::Refit.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/billing/subscriptions/{subscriptionId}/plan-change/preview", ____settings.AllowUnmatchedRouteParameters, (30, 46), subscriptionId), ____settings.UrlResolution));
                }
                // Content is set only after ____request is assigned in either branch, so this line
                // depends on both branches having run to completion.
                ____request.Content = global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.DTOs.ChangeBillingPlanDto>(____settings, request, global::Refit.BodySerializationMethod.Default, !____settings.Buffered);
                // No compression requested; the returned content replaces the body.
                ____request.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(____request.Content, ____settings, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IBillingApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "PreviewPlanChangeAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/billing/subscriptions/{subscriptionId}/plan-change/preview");
                if (____settings.CaptureMethodArguments)
                {
                    // Two arguments captured in parameter order: subscriptionId first, then
                    // request.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[]{subscriptionId,request});
                }
                // Returns ApiResponse<BillingPlanChangeDto>, the same type as ChangePlanAsync.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.BillingPlanChangeDto>, global::SendMessageManagerFrontend.DTOs.BillingPlanChangeDto>(Client, ____request, ____settings, true, true, ____settings.Buffered, global::System.Threading.CancellationToken.None);
            }
        
            /// <inheritdoc />
            public Task<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.BillingPlanChangeDto>> ChangePlanAsync(global::System.Guid subscriptionId, global::SendMessageManagerFrontend.DTOs.ChangeBillingPlanDto request)
            {
                // Identical to PreviewPlanChangeAsync except for the path, which ends at
                // /plan-change, and the recorded method name.
                var ____settings = _settings;
                global::System.Net.Http.HttpRequestMessage ____request;
                // Chooses between settings-based and default Guid formatting, as the other routed
                // methods do.
                if (!global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings))
                {
                    // The placeholder again occupies indexes 30 to 45 of the template, so the
                    // range is (30, 46).
                    ReadOnlySpan<(int Start, int End, string Value)> ____segments = [
                        (30, 46, global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settings, subscriptionId, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))
                    ];
                    ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/billing/subscriptions/{subscriptionId}/plan-change", ____settings.AllowUnmatchedRouteParameters, in ____segments), ____settings.UrlResolution));
                }
                else
                {
                    // Default branch: raw Guid with the same range.
                    ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Post, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, global::Refit.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/billing/subscriptions/{subscriptionId}/plan-change", ____settings.AllowUnmatchedRouteParameters, (30, 46), subscriptionId), ____settings.UrlResolution));
                }
                // Same body type and serialization as the preview call.
                ____request.Content = global::Refit.GeneratedRequestRunner.CreateBodyContent<global::SendMessageManagerFrontend.DTOs.ChangeBillingPlanDto>(____settings, request, global::Refit.BodySerializationMethod.Default, !____settings.Buffered);
                ____request.Content = global::Refit.GeneratedRequestRunner.CompressBodyContent(____request.Content, ____settings, global::Refit.RequestCompression.None, global::System.IO.Compression.CompressionLevel.Optimal);
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IBillingApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "ChangePlanAsync");
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/billing/subscriptions/{subscriptionId}/plan-change");
                if (____settings.CaptureMethodArguments)
                {
                    // Captures subscriptionId and request in declaration order.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[]{subscriptionId,request});
                }
                // Sends with settings.Buffered, since a body is attached.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<global::SendMessageManagerFrontend.DTOs.BillingPlanChangeDto>, global::SendMessageManagerFrontend.DTOs.BillingPlanChangeDto>(Client, ____request, ____settings, true, true, ____settings.Buffered, global::System.Threading.CancellationToken.None);
            }
        }
        /// <summary>
        /// Contact client with a single method that deletes a contact by Guid id; its fields and
        /// constructors follow the same pattern as the billing client.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("InterfaceStubGeneratorV2", "16.0.0.0")]
    #pragma warning disable
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::RefitInternalGenerated.SendMessageManagerFrontend.PreserveAttribute]
        [global::System.Reflection.ObfuscationAttribute(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        sealed partial class SendMessageManagerFrontendServicesIContactApi : global::SendMessageManagerFrontend.Services.IContactApi
        {
            /// <summary>
            /// Set only by the constructor that takes an IRequestBuilder.
            /// </summary>
            private readonly global::Refit.IRequestBuilder _requestBuilder;
            /// <summary>
            /// Settings read at the start of each call; readonly for the instance's lifetime.
            /// </summary>
            private readonly global::Refit.RefitSettings _settings;
            /// <summary>
            /// HttpClient that resolves the relative URI and sends the request.
            /// </summary>
            public System.Net.Http.HttpClient Client { get; }
            /// <summary>
            /// Takes the settings from the builder, keeping the two consistent.
            /// </summary>
            public SendMessageManagerFrontendServicesIContactApi(System.Net.Http.HttpClient client, global::Refit.IRequestBuilder requestBuilder)
            {
                this.Client = client;
                this._requestBuilder = requestBuilder;
                this._settings = requestBuilder.Settings;
            }
        
            /// <summary>
            /// Builds the client from settings alone; no request builder is stored.
            /// </summary>
            public SendMessageManagerFrontendServicesIContactApi(System.Net.Http.HttpClient client, global::Refit.RefitSettings settings)
            {
                this.Client = client;
                this._settings = settings;
            }

            /// <inheritdoc />
            public Task<global::Refit.ApiResponse<object>> DeleteContactAsync(global::System.Guid id)
            {
                // Snapshot used for formatting, URI resolution and sending.
                var ____settings = _settings;
                global::System.Net.Http.HttpRequestMessage ____request;
                // Non-default formatting formats the id through the settings; otherwise the
                // generic branch passes the raw Guid.
                if (!global::Refit.GeneratedRequestRunner.UsesDefaultUrlParameterFormatting(____settings))
                {
                    // In /api/v1/contacts/{id} the prefix /api/v1/contacts/ is 17 characters, so
                    // {id} starts at index 17, and its 4 characters end at 21; indexes 17 to 20
                    // are replaced by the formatted id.
                    ReadOnlySpan<(int Start, int End, string Value)> ____segments = [
                        (17, 21, global::Refit.GeneratedRequestRunner.FormatUrlParameter(____settings, id, global::Refit.GeneratedParameterAttributeProvider.Empty, typeof(global::System.Guid)))
                    ];
                    ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Delete, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, global::Refit.GeneratedRequestRunner.BuildRequestPath("/api/v1/contacts/{id}", ____settings.AllowUnmatchedRouteParameters, in ____segments), ____settings.UrlResolution));
                }
                else
                {
                    // Default branch: the raw Guid with the same (17, 21) range.
                    ____request = new global::System.Net.Http.HttpRequestMessage(global::System.Net.Http.HttpMethod.Delete, global::Refit.GeneratedRequestRunner.BuildRelativeUri(Client, global::Refit.GeneratedRequestRunner.BuildRequestPath<global::System.Guid>("/api/v1/contacts/{id}", ____settings.AllowUnmatchedRouteParameters, (17, 21), id), ____settings.UrlResolution));
                }
                global::Refit.GeneratedRequestRunner.AddConfiguredRequestOptions(____request, ____settings, typeof(global::SendMessageManagerFrontend.Services.IContactApi));
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodName, "DeleteContactAsync");
                // The template keeps {id} unfilled, so every deletion records the same value.
                global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.RelativePathTemplate, "/api/v1/contacts/{id}");
                if (____settings.CaptureMethodArguments)
                {
                    // Captures the single id argument, boxed.
                    global::Refit.GeneratedRequestRunner.AddRequestProperty(____request, global::Refit.HttpRequestMessageOptions.MethodArguments, new object?[]{id});
                }
                // Body-less DELETE, so the sixth argument is false; the result is
                // ApiResponse<object>.
                return global::Refit.GeneratedRequestRunner.SendAsync<global::Refit.ApiResponse<object>, object>(Client, ____request, ____settings, true, true, false, global::System.Threading.CancellationToken.None);
            }
        }
    }
}
