#pragma warning disable 0414, 1591
#region Designer generated code

using grpc = global::Grpc.Core;

namespace com.so.tyrConnector {
  /// <summary>
  /// Service for Tyr Connector
  /// </summary>
  public static partial class TyrConnector
  {
    static readonly string __ServiceName = "TyrConnector";

    static void __Helper_SerializeMessage(global::Google.Protobuf.IMessage message, grpc::SerializationContext context)
    {
      #if !GRPC_DISABLE_PROTOBUF_BUFFER_SERIALIZATION
      if (message is global::Google.Protobuf.IBufferMessage)
      {
        context.SetPayloadLength(message.CalculateSize());
        global::Google.Protobuf.MessageExtensions.WriteTo(message, context.GetBufferWriter());
        context.Complete();
        return;
      }
      #endif
      context.Complete(global::Google.Protobuf.MessageExtensions.ToByteArray(message));
    }

    static class __Helper_MessageCache<T>
    {
      public static readonly bool IsBufferMessage = global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Google.Protobuf.IBufferMessage)).IsAssignableFrom(typeof(T));
    }

    static T __Helper_DeserializeMessage<T>(grpc::DeserializationContext context, global::Google.Protobuf.MessageParser<T> parser) where T : global::Google.Protobuf.IMessage<T>
    {
      #if !GRPC_DISABLE_PROTOBUF_BUFFER_SERIALIZATION
      if (__Helper_MessageCache<T>.IsBufferMessage)
      {
        return parser.ParseFrom(context.PayloadAsReadOnlySequence());
      }
      #endif
      return parser.ParseFrom(context.PayloadAsNewBuffer());
    }

    static readonly grpc::Marshaller<global::com.so.tyrConnector.TyrUserDataRequest> __Marshaller_TyrUserDataRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::com.so.tyrConnector.TyrUserDataRequest.Parser));
    static readonly grpc::Marshaller<global::com.so.tyrConnector.TyrConnectorInfo> __Marshaller_TyrConnectorInfo = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::com.so.tyrConnector.TyrConnectorInfo.Parser));
    static readonly grpc::Marshaller<global::com.so.tyrConnector.TyrConnectorState> __Marshaller_TyrConnectorState = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::com.so.tyrConnector.TyrConnectorState.Parser));
    static readonly grpc::Marshaller<global::com.so.tyrConnector.TyrUserDataInfo> __Marshaller_TyrUserDataInfo = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::com.so.tyrConnector.TyrUserDataInfo.Parser));
    static readonly grpc::Marshaller<global::com.so.tyrConnector.TyrDocumentRequest> __Marshaller_TyrDocumentRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::com.so.tyrConnector.TyrDocumentRequest.Parser));
    static readonly grpc::Marshaller<global::com.so.tyrConnector.TyrDownloadPdfReply> __Marshaller_TyrDownloadPdfReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::com.so.tyrConnector.TyrDownloadPdfReply.Parser));
    static readonly grpc::Marshaller<global::com.so.tyrConnector.TyrDocumentInfo> __Marshaller_TyrDocumentInfo = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::com.so.tyrConnector.TyrDocumentInfo.Parser));
    static readonly grpc::Marshaller<global::com.so.tyrConnector.TyrDocumentFieldInfo> __Marshaller_TyrDocumentFieldInfo = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::com.so.tyrConnector.TyrDocumentFieldInfo.Parser));
    static readonly grpc::Marshaller<global::com.so.tyrConnector.TyrDocumentPageInfo> __Marshaller_TyrDocumentPageInfo = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::com.so.tyrConnector.TyrDocumentPageInfo.Parser));
    static readonly grpc::Marshaller<global::com.so.tyrConnector.TyrDocumentSigFieldInfo> __Marshaller_TyrDocumentSigFieldInfo = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::com.so.tyrConnector.TyrDocumentSigFieldInfo.Parser));
    static readonly grpc::Marshaller<global::com.so.tyrConnector.TyrSignatureDataRequest> __Marshaller_TyrSignatureDataRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::com.so.tyrConnector.TyrSignatureDataRequest.Parser));
    static readonly grpc::Marshaller<global::com.so.tyrConnector.TyrFormFieldDataRequest> __Marshaller_TyrFormFieldDataRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::com.so.tyrConnector.TyrFormFieldDataRequest.Parser));

    static readonly grpc::Method<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrConnectorInfo> __Method_getSettings = new grpc::Method<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrConnectorInfo>(
        grpc::MethodType.Unary,
        __ServiceName,
        "getSettings",
        __Marshaller_TyrUserDataRequest,
        __Marshaller_TyrConnectorInfo);

    static readonly grpc::Method<global::com.so.tyrConnector.TyrConnectorInfo, global::com.so.tyrConnector.TyrConnectorState> __Method_setSettings = new grpc::Method<global::com.so.tyrConnector.TyrConnectorInfo, global::com.so.tyrConnector.TyrConnectorState>(
        grpc::MethodType.Unary,
        __ServiceName,
        "setSettings",
        __Marshaller_TyrConnectorInfo,
        __Marshaller_TyrConnectorState);

    static readonly grpc::Method<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrUserDataInfo> __Method_addUser = new grpc::Method<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrUserDataInfo>(
        grpc::MethodType.Unary,
        __ServiceName,
        "addUser",
        __Marshaller_TyrUserDataRequest,
        __Marshaller_TyrUserDataInfo);

    static readonly grpc::Method<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrUserDataInfo> __Method_delUser = new grpc::Method<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrUserDataInfo>(
        grpc::MethodType.Unary,
        __ServiceName,
        "delUser",
        __Marshaller_TyrUserDataRequest,
        __Marshaller_TyrUserDataInfo);

    static readonly grpc::Method<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrUserDataInfo> __Method_checkUser = new grpc::Method<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrUserDataInfo>(
        grpc::MethodType.Unary,
        __ServiceName,
        "checkUser",
        __Marshaller_TyrUserDataRequest,
        __Marshaller_TyrUserDataInfo);

    static readonly grpc::Method<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrUserDataInfo> __Method_getUserList = new grpc::Method<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrUserDataInfo>(
        grpc::MethodType.ServerStreaming,
        __ServiceName,
        "getUserList",
        __Marshaller_TyrUserDataRequest,
        __Marshaller_TyrUserDataInfo);

    static readonly grpc::Method<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrConnectorState> __Method_uploadDocument = new grpc::Method<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrConnectorState>(
        grpc::MethodType.Unary,
        __ServiceName,
        "uploadDocument",
        __Marshaller_TyrDocumentRequest,
        __Marshaller_TyrConnectorState);

    static readonly grpc::Method<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDownloadPdfReply> __Method_downloadDocument = new grpc::Method<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDownloadPdfReply>(
        grpc::MethodType.ServerStreaming,
        __ServiceName,
        "downloadDocument",
        __Marshaller_TyrDocumentRequest,
        __Marshaller_TyrDownloadPdfReply);

    static readonly grpc::Method<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentInfo> __Method_getDocumentInfo = new grpc::Method<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentInfo>(
        grpc::MethodType.Unary,
        __ServiceName,
        "getDocumentInfo",
        __Marshaller_TyrDocumentRequest,
        __Marshaller_TyrDocumentInfo);

    static readonly grpc::Method<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentInfo> __Method_getDocumentList = new grpc::Method<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentInfo>(
        grpc::MethodType.ServerStreaming,
        __ServiceName,
        "getDocumentList",
        __Marshaller_TyrDocumentRequest,
        __Marshaller_TyrDocumentInfo);

    static readonly grpc::Method<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentFieldInfo> __Method_getDocumentFormFieldList = new grpc::Method<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentFieldInfo>(
        grpc::MethodType.ServerStreaming,
        __ServiceName,
        "getDocumentFormFieldList",
        __Marshaller_TyrDocumentRequest,
        __Marshaller_TyrDocumentFieldInfo);

    static readonly grpc::Method<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentPageInfo> __Method_getDocumentPageList = new grpc::Method<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentPageInfo>(
        grpc::MethodType.ServerStreaming,
        __ServiceName,
        "getDocumentPageList",
        __Marshaller_TyrDocumentRequest,
        __Marshaller_TyrDocumentPageInfo);

    static readonly grpc::Method<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentSigFieldInfo> __Method_getDocumentSigFieldList = new grpc::Method<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentSigFieldInfo>(
        grpc::MethodType.ServerStreaming,
        __ServiceName,
        "getDocumentSigFieldList",
        __Marshaller_TyrDocumentRequest,
        __Marshaller_TyrDocumentSigFieldInfo);

    static readonly grpc::Method<global::com.so.tyrConnector.TyrSignatureDataRequest, global::com.so.tyrConnector.TyrConnectorState> __Method_setSigFieldAttributes = new grpc::Method<global::com.so.tyrConnector.TyrSignatureDataRequest, global::com.so.tyrConnector.TyrConnectorState>(
        grpc::MethodType.Unary,
        __ServiceName,
        "setSigFieldAttributes",
        __Marshaller_TyrSignatureDataRequest,
        __Marshaller_TyrConnectorState);

    static readonly grpc::Method<global::com.so.tyrConnector.TyrSignatureDataRequest, global::com.so.tyrConnector.TyrConnectorState> __Method_addSignatureField = new grpc::Method<global::com.so.tyrConnector.TyrSignatureDataRequest, global::com.so.tyrConnector.TyrConnectorState>(
        grpc::MethodType.Unary,
        __ServiceName,
        "addSignatureField",
        __Marshaller_TyrSignatureDataRequest,
        __Marshaller_TyrConnectorState);

    static readonly grpc::Method<global::com.so.tyrConnector.TyrFormFieldDataRequest, global::com.so.tyrConnector.TyrConnectorState> __Method_setFormFieldAttributes = new grpc::Method<global::com.so.tyrConnector.TyrFormFieldDataRequest, global::com.so.tyrConnector.TyrConnectorState>(
        grpc::MethodType.Unary,
        __ServiceName,
        "setFormFieldAttributes",
        __Marshaller_TyrFormFieldDataRequest,
        __Marshaller_TyrConnectorState);

    /// <summary>Service descriptor</summary>
    public static global::Google.Protobuf.Reflection.ServiceDescriptor Descriptor
    {
      get { return global::com.so.tyrConnector.TyrConnectorReflection.Descriptor.Services[0]; }
    }

    /// <summary>Base class for server-side implementations of TyrConnector</summary>
    [grpc::BindServiceMethod(typeof(TyrConnector), "BindService")]
    public abstract partial class TyrConnectorBase
    {
      /// <summary>
      /// queries the settings of the connector
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>The response to send back to the client (wrapped by a task).</returns>
      public virtual global::System.Threading.Tasks.Task<global::com.so.tyrConnector.TyrConnectorInfo> getSettings(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// changes the settings of the connector
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>The response to send back to the client (wrapped by a task).</returns>
      public virtual global::System.Threading.Tasks.Task<global::com.so.tyrConnector.TyrConnectorState> setSettings(global::com.so.tyrConnector.TyrConnectorInfo request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// adds a new user to the connector
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>The response to send back to the client (wrapped by a task).</returns>
      public virtual global::System.Threading.Tasks.Task<global::com.so.tyrConnector.TyrUserDataInfo> addUser(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// removes a existing user from the connector
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>The response to send back to the client (wrapped by a task).</returns>
      public virtual global::System.Threading.Tasks.Task<global::com.so.tyrConnector.TyrUserDataInfo> delUser(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// checks the knowledge of an user
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>The response to send back to the client (wrapped by a task).</returns>
      public virtual global::System.Threading.Tasks.Task<global::com.so.tyrConnector.TyrUserDataInfo> checkUser(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// gets all users of the connector
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="responseStream">Used for sending responses back to the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>A task indicating completion of the handler.</returns>
      public virtual global::System.Threading.Tasks.Task getUserList(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::IServerStreamWriter<global::com.so.tyrConnector.TyrUserDataInfo> responseStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// uploads a document to the connector
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>The response to send back to the client (wrapped by a task).</returns>
      public virtual global::System.Threading.Tasks.Task<global::com.so.tyrConnector.TyrConnectorState> uploadDocument(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// downloads a document from the connector
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="responseStream">Used for sending responses back to the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>A task indicating completion of the handler.</returns>
      public virtual global::System.Threading.Tasks.Task downloadDocument(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::IServerStreamWriter<global::com.so.tyrConnector.TyrDownloadPdfReply> responseStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// gets information about a document
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>The response to send back to the client (wrapped by a task).</returns>
      public virtual global::System.Threading.Tasks.Task<global::com.so.tyrConnector.TyrDocumentInfo> getDocumentInfo(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// gets all documents of the connector
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="responseStream">Used for sending responses back to the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>A task indicating completion of the handler.</returns>
      public virtual global::System.Threading.Tasks.Task getDocumentList(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::IServerStreamWriter<global::com.so.tyrConnector.TyrDocumentInfo> responseStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// gets all form fields of a document
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="responseStream">Used for sending responses back to the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>A task indicating completion of the handler.</returns>
      public virtual global::System.Threading.Tasks.Task getDocumentFormFieldList(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::IServerStreamWriter<global::com.so.tyrConnector.TyrDocumentFieldInfo> responseStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// gets all pages of a document
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="responseStream">Used for sending responses back to the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>A task indicating completion of the handler.</returns>
      public virtual global::System.Threading.Tasks.Task getDocumentPageList(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::IServerStreamWriter<global::com.so.tyrConnector.TyrDocumentPageInfo> responseStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// gets all signature fields of a document
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="responseStream">Used for sending responses back to the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>A task indicating completion of the handler.</returns>
      public virtual global::System.Threading.Tasks.Task getDocumentSigFieldList(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::IServerStreamWriter<global::com.so.tyrConnector.TyrDocumentSigFieldInfo> responseStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// changes the attributes of an existing signature field
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>The response to send back to the client (wrapped by a task).</returns>
      public virtual global::System.Threading.Tasks.Task<global::com.so.tyrConnector.TyrConnectorState> setSigFieldAttributes(global::com.so.tyrConnector.TyrSignatureDataRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// adds a signature field to a document
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>The response to send back to the client (wrapped by a task).</returns>
      public virtual global::System.Threading.Tasks.Task<global::com.so.tyrConnector.TyrConnectorState> addSignatureField(global::com.so.tyrConnector.TyrSignatureDataRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// changes the attributes of an existing field
      /// </summary>
      /// <param name="request">The request received from the client.</param>
      /// <param name="context">The context of the server-side call handler being invoked.</param>
      /// <returns>The response to send back to the client (wrapped by a task).</returns>
      public virtual global::System.Threading.Tasks.Task<global::com.so.tyrConnector.TyrConnectorState> setFormFieldAttributes(global::com.so.tyrConnector.TyrFormFieldDataRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

    }

    /// <summary>Client for TyrConnector</summary>
    public partial class TyrConnectorClient : grpc::ClientBase<TyrConnectorClient>
    {
      /// <summary>Creates a new client for TyrConnector</summary>
      /// <param name="channel">The channel to use to make remote calls.</param>
      public TyrConnectorClient(grpc::ChannelBase channel) : base(channel)
      {
      }
      /// <summary>Creates a new client for TyrConnector that uses a custom <c>CallInvoker</c>.</summary>
      /// <param name="callInvoker">The callInvoker to use to make remote calls.</param>
      public TyrConnectorClient(grpc::CallInvoker callInvoker) : base(callInvoker)
      {
      }
      /// <summary>Protected parameterless constructor to allow creation of test doubles.</summary>
      protected TyrConnectorClient() : base()
      {
      }
      /// <summary>Protected constructor to allow creation of configured clients.</summary>
      /// <param name="configuration">The client configuration.</param>
      protected TyrConnectorClient(ClientBaseConfiguration configuration) : base(configuration)
      {
      }

      /// <summary>
      /// queries the settings of the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrConnectorInfo getSettings(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return getSettings(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// queries the settings of the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrConnectorInfo getSettings(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_getSettings, null, options, request);
      }
      /// <summary>
      /// queries the settings of the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrConnectorInfo> getSettingsAsync(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return getSettingsAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// queries the settings of the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrConnectorInfo> getSettingsAsync(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_getSettings, null, options, request);
      }
      /// <summary>
      /// changes the settings of the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrConnectorState setSettings(global::com.so.tyrConnector.TyrConnectorInfo request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return setSettings(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// changes the settings of the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrConnectorState setSettings(global::com.so.tyrConnector.TyrConnectorInfo request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_setSettings, null, options, request);
      }
      /// <summary>
      /// changes the settings of the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrConnectorState> setSettingsAsync(global::com.so.tyrConnector.TyrConnectorInfo request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return setSettingsAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// changes the settings of the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrConnectorState> setSettingsAsync(global::com.so.tyrConnector.TyrConnectorInfo request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_setSettings, null, options, request);
      }
      /// <summary>
      /// adds a new user to the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrUserDataInfo addUser(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return addUser(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// adds a new user to the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrUserDataInfo addUser(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_addUser, null, options, request);
      }
      /// <summary>
      /// adds a new user to the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrUserDataInfo> addUserAsync(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return addUserAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// adds a new user to the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrUserDataInfo> addUserAsync(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_addUser, null, options, request);
      }
      /// <summary>
      /// removes a existing user from the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrUserDataInfo delUser(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return delUser(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// removes a existing user from the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrUserDataInfo delUser(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_delUser, null, options, request);
      }
      /// <summary>
      /// removes a existing user from the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrUserDataInfo> delUserAsync(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return delUserAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// removes a existing user from the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrUserDataInfo> delUserAsync(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_delUser, null, options, request);
      }
      /// <summary>
      /// checks the knowledge of an user
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrUserDataInfo checkUser(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return checkUser(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// checks the knowledge of an user
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrUserDataInfo checkUser(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_checkUser, null, options, request);
      }
      /// <summary>
      /// checks the knowledge of an user
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrUserDataInfo> checkUserAsync(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return checkUserAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// checks the knowledge of an user
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrUserDataInfo> checkUserAsync(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_checkUser, null, options, request);
      }
      /// <summary>
      /// gets all users of the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncServerStreamingCall<global::com.so.tyrConnector.TyrUserDataInfo> getUserList(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return getUserList(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// gets all users of the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncServerStreamingCall<global::com.so.tyrConnector.TyrUserDataInfo> getUserList(global::com.so.tyrConnector.TyrUserDataRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncServerStreamingCall(__Method_getUserList, null, options, request);
      }
      /// <summary>
      /// uploads a document to the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrConnectorState uploadDocument(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return uploadDocument(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// uploads a document to the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrConnectorState uploadDocument(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_uploadDocument, null, options, request);
      }
      /// <summary>
      /// uploads a document to the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrConnectorState> uploadDocumentAsync(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return uploadDocumentAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// uploads a document to the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrConnectorState> uploadDocumentAsync(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_uploadDocument, null, options, request);
      }
      /// <summary>
      /// downloads a document from the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncServerStreamingCall<global::com.so.tyrConnector.TyrDownloadPdfReply> downloadDocument(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return downloadDocument(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// downloads a document from the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncServerStreamingCall<global::com.so.tyrConnector.TyrDownloadPdfReply> downloadDocument(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncServerStreamingCall(__Method_downloadDocument, null, options, request);
      }
      /// <summary>
      /// gets information about a document
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrDocumentInfo getDocumentInfo(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return getDocumentInfo(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// gets information about a document
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrDocumentInfo getDocumentInfo(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_getDocumentInfo, null, options, request);
      }
      /// <summary>
      /// gets information about a document
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrDocumentInfo> getDocumentInfoAsync(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return getDocumentInfoAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// gets information about a document
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrDocumentInfo> getDocumentInfoAsync(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_getDocumentInfo, null, options, request);
      }
      /// <summary>
      /// gets all documents of the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncServerStreamingCall<global::com.so.tyrConnector.TyrDocumentInfo> getDocumentList(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return getDocumentList(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// gets all documents of the connector
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncServerStreamingCall<global::com.so.tyrConnector.TyrDocumentInfo> getDocumentList(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncServerStreamingCall(__Method_getDocumentList, null, options, request);
      }
      /// <summary>
      /// gets all form fields of a document
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncServerStreamingCall<global::com.so.tyrConnector.TyrDocumentFieldInfo> getDocumentFormFieldList(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return getDocumentFormFieldList(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// gets all form fields of a document
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncServerStreamingCall<global::com.so.tyrConnector.TyrDocumentFieldInfo> getDocumentFormFieldList(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncServerStreamingCall(__Method_getDocumentFormFieldList, null, options, request);
      }
      /// <summary>
      /// gets all pages of a document
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncServerStreamingCall<global::com.so.tyrConnector.TyrDocumentPageInfo> getDocumentPageList(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return getDocumentPageList(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// gets all pages of a document
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncServerStreamingCall<global::com.so.tyrConnector.TyrDocumentPageInfo> getDocumentPageList(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncServerStreamingCall(__Method_getDocumentPageList, null, options, request);
      }
      /// <summary>
      /// gets all signature fields of a document
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncServerStreamingCall<global::com.so.tyrConnector.TyrDocumentSigFieldInfo> getDocumentSigFieldList(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return getDocumentSigFieldList(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// gets all signature fields of a document
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncServerStreamingCall<global::com.so.tyrConnector.TyrDocumentSigFieldInfo> getDocumentSigFieldList(global::com.so.tyrConnector.TyrDocumentRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncServerStreamingCall(__Method_getDocumentSigFieldList, null, options, request);
      }
      /// <summary>
      /// changes the attributes of an existing signature field
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrConnectorState setSigFieldAttributes(global::com.so.tyrConnector.TyrSignatureDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return setSigFieldAttributes(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// changes the attributes of an existing signature field
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrConnectorState setSigFieldAttributes(global::com.so.tyrConnector.TyrSignatureDataRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_setSigFieldAttributes, null, options, request);
      }
      /// <summary>
      /// changes the attributes of an existing signature field
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrConnectorState> setSigFieldAttributesAsync(global::com.so.tyrConnector.TyrSignatureDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return setSigFieldAttributesAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// changes the attributes of an existing signature field
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrConnectorState> setSigFieldAttributesAsync(global::com.so.tyrConnector.TyrSignatureDataRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_setSigFieldAttributes, null, options, request);
      }
      /// <summary>
      /// adds a signature field to a document
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrConnectorState addSignatureField(global::com.so.tyrConnector.TyrSignatureDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return addSignatureField(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// adds a signature field to a document
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrConnectorState addSignatureField(global::com.so.tyrConnector.TyrSignatureDataRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_addSignatureField, null, options, request);
      }
      /// <summary>
      /// adds a signature field to a document
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrConnectorState> addSignatureFieldAsync(global::com.so.tyrConnector.TyrSignatureDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return addSignatureFieldAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// adds a signature field to a document
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrConnectorState> addSignatureFieldAsync(global::com.so.tyrConnector.TyrSignatureDataRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_addSignatureField, null, options, request);
      }
      /// <summary>
      /// changes the attributes of an existing field
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrConnectorState setFormFieldAttributes(global::com.so.tyrConnector.TyrFormFieldDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return setFormFieldAttributes(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// changes the attributes of an existing field
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The response received from the server.</returns>
      public virtual global::com.so.tyrConnector.TyrConnectorState setFormFieldAttributes(global::com.so.tyrConnector.TyrFormFieldDataRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_setFormFieldAttributes, null, options, request);
      }
      /// <summary>
      /// changes the attributes of an existing field
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="headers">The initial metadata to send with the call. This parameter is optional.</param>
      /// <param name="deadline">An optional deadline for the call. The call will be cancelled if deadline is hit.</param>
      /// <param name="cancellationToken">An optional token for canceling the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrConnectorState> setFormFieldAttributesAsync(global::com.so.tyrConnector.TyrFormFieldDataRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return setFormFieldAttributesAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      /// <summary>
      /// changes the attributes of an existing field
      /// </summary>
      /// <param name="request">The request to send to the server.</param>
      /// <param name="options">The options for the call.</param>
      /// <returns>The call object.</returns>
      public virtual grpc::AsyncUnaryCall<global::com.so.tyrConnector.TyrConnectorState> setFormFieldAttributesAsync(global::com.so.tyrConnector.TyrFormFieldDataRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_setFormFieldAttributes, null, options, request);
      }
      /// <summary>Creates a new instance of client from given <c>ClientBaseConfiguration</c>.</summary>
      protected override TyrConnectorClient NewInstance(ClientBaseConfiguration configuration)
      {
        return new TyrConnectorClient(configuration);
      }
    }

    /// <summary>Creates service definition that can be registered with a server</summary>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    public static grpc::ServerServiceDefinition BindService(TyrConnectorBase serviceImpl)
    {
      return grpc::ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_getSettings, new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrConnectorInfo>(serviceImpl.getSettings))
          .AddMethod(__Method_setSettings, new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrConnectorInfo, global::com.so.tyrConnector.TyrConnectorState>(serviceImpl.setSettings))
          .AddMethod(__Method_addUser, new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrUserDataInfo>(serviceImpl.addUser))
          .AddMethod(__Method_delUser, new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrUserDataInfo>(serviceImpl.delUser))
          .AddMethod(__Method_checkUser, new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrUserDataInfo>(serviceImpl.checkUser))
          .AddMethod(__Method_getUserList, new grpc::ServerStreamingServerMethod<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrUserDataInfo>(serviceImpl.getUserList))
          .AddMethod(__Method_uploadDocument, new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrConnectorState>(serviceImpl.uploadDocument))
          .AddMethod(__Method_downloadDocument, new grpc::ServerStreamingServerMethod<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDownloadPdfReply>(serviceImpl.downloadDocument))
          .AddMethod(__Method_getDocumentInfo, new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentInfo>(serviceImpl.getDocumentInfo))
          .AddMethod(__Method_getDocumentList, new grpc::ServerStreamingServerMethod<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentInfo>(serviceImpl.getDocumentList))
          .AddMethod(__Method_getDocumentFormFieldList, new grpc::ServerStreamingServerMethod<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentFieldInfo>(serviceImpl.getDocumentFormFieldList))
          .AddMethod(__Method_getDocumentPageList, new grpc::ServerStreamingServerMethod<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentPageInfo>(serviceImpl.getDocumentPageList))
          .AddMethod(__Method_getDocumentSigFieldList, new grpc::ServerStreamingServerMethod<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentSigFieldInfo>(serviceImpl.getDocumentSigFieldList))
          .AddMethod(__Method_setSigFieldAttributes, new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrSignatureDataRequest, global::com.so.tyrConnector.TyrConnectorState>(serviceImpl.setSigFieldAttributes))
          .AddMethod(__Method_addSignatureField, new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrSignatureDataRequest, global::com.so.tyrConnector.TyrConnectorState>(serviceImpl.addSignatureField))
          .AddMethod(__Method_setFormFieldAttributes, new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrFormFieldDataRequest, global::com.so.tyrConnector.TyrConnectorState>(serviceImpl.setFormFieldAttributes)).Build();
    }

    /// <summary>Register service method with a service binder with or without implementation. Useful when customizing the service binding logic.</summary>
    /// <param name="serviceBinder">Service methods will be bound by calling <c>AddMethod</c> on this object.</param>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    public static void BindService(grpc::ServiceBinderBase serviceBinder, TyrConnectorBase serviceImpl)
    {
      serviceBinder.AddMethod(__Method_getSettings, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrConnectorInfo>(serviceImpl.getSettings));
      serviceBinder.AddMethod(__Method_setSettings, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrConnectorInfo, global::com.so.tyrConnector.TyrConnectorState>(serviceImpl.setSettings));
      serviceBinder.AddMethod(__Method_addUser, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrUserDataInfo>(serviceImpl.addUser));
      serviceBinder.AddMethod(__Method_delUser, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrUserDataInfo>(serviceImpl.delUser));
      serviceBinder.AddMethod(__Method_checkUser, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrUserDataInfo>(serviceImpl.checkUser));
      serviceBinder.AddMethod(__Method_getUserList, serviceImpl == null ? null : new grpc::ServerStreamingServerMethod<global::com.so.tyrConnector.TyrUserDataRequest, global::com.so.tyrConnector.TyrUserDataInfo>(serviceImpl.getUserList));
      serviceBinder.AddMethod(__Method_uploadDocument, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrConnectorState>(serviceImpl.uploadDocument));
      serviceBinder.AddMethod(__Method_downloadDocument, serviceImpl == null ? null : new grpc::ServerStreamingServerMethod<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDownloadPdfReply>(serviceImpl.downloadDocument));
      serviceBinder.AddMethod(__Method_getDocumentInfo, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentInfo>(serviceImpl.getDocumentInfo));
      serviceBinder.AddMethod(__Method_getDocumentList, serviceImpl == null ? null : new grpc::ServerStreamingServerMethod<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentInfo>(serviceImpl.getDocumentList));
      serviceBinder.AddMethod(__Method_getDocumentFormFieldList, serviceImpl == null ? null : new grpc::ServerStreamingServerMethod<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentFieldInfo>(serviceImpl.getDocumentFormFieldList));
      serviceBinder.AddMethod(__Method_getDocumentPageList, serviceImpl == null ? null : new grpc::ServerStreamingServerMethod<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentPageInfo>(serviceImpl.getDocumentPageList));
      serviceBinder.AddMethod(__Method_getDocumentSigFieldList, serviceImpl == null ? null : new grpc::ServerStreamingServerMethod<global::com.so.tyrConnector.TyrDocumentRequest, global::com.so.tyrConnector.TyrDocumentSigFieldInfo>(serviceImpl.getDocumentSigFieldList));
      serviceBinder.AddMethod(__Method_setSigFieldAttributes, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrSignatureDataRequest, global::com.so.tyrConnector.TyrConnectorState>(serviceImpl.setSigFieldAttributes));
      serviceBinder.AddMethod(__Method_addSignatureField, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrSignatureDataRequest, global::com.so.tyrConnector.TyrConnectorState>(serviceImpl.addSignatureField));
      serviceBinder.AddMethod(__Method_setFormFieldAttributes, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::com.so.tyrConnector.TyrFormFieldDataRequest, global::com.so.tyrConnector.TyrConnectorState>(serviceImpl.setFormFieldAttributes));
    }

  }
}
#endregion
