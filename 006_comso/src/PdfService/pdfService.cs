#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using grpc = global::Grpc.Core;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Com.So.PdfService {
  public static class PdfService
  {
    static readonly string __ServiceName = "com.so.pdfService.PdfService";

    static void __Helper_SerializeMessage(global::Google.Protobuf.IMessage message, grpc::SerializationContext context)
    {
      #if !GRPC_DISABLE_FAST_SERIALIZATION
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
      #if !GRPC_DISABLE_FAST_SERIALIZATION
      if (__Helper_MessageCache<T>.IsBufferMessage)
      {
        return parser.ParseFrom(context.PayloadAsReadOnlySequence());
      }
      #endif
      return parser.ParseFrom(context.PayloadAsNewBuffer());
    }

    static readonly grpc::Marshaller<global::Com.So.PdfService.LoadPdfRequest> __Marshaller_com_so_pdfService_LoadPdfRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.LoadPdfRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.LoadPdfReply> __Marshaller_com_so_pdfService_LoadPdfReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.LoadPdfReply.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.DownloadPdfRequest> __Marshaller_com_so_pdfService_DownloadPdfRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.DownloadPdfRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.DownloadPdfReply> __Marshaller_com_so_pdfService_DownloadPdfReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.DownloadPdfReply.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.FreeRequest> __Marshaller_com_so_pdfService_FreeRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.FreeRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.FreeReply> __Marshaller_com_so_pdfService_FreeReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.FreeReply.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.RenderPageRequest> __Marshaller_com_so_pdfService_RenderPageRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.RenderPageRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.RenderPageReply> __Marshaller_com_so_pdfService_RenderPageReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.RenderPageReply.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.GetNumberOfPagesRequest> __Marshaller_com_so_pdfService_GetNumberOfPagesRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.GetNumberOfPagesRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.GetNumberOfPagesReply> __Marshaller_com_so_pdfService_GetNumberOfPagesReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.GetNumberOfPagesReply.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.GetPagesRequest> __Marshaller_com_so_pdfService_GetPagesRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.GetPagesRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.GetPagesReply> __Marshaller_com_so_pdfService_GetPagesReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.GetPagesReply.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.TerminateRequest> __Marshaller_com_so_pdfService_TerminateRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.TerminateRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.TerminateReply> __Marshaller_com_so_pdfService_TerminateReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.TerminateReply.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.FindTextRequest> __Marshaller_com_so_pdfService_FindTextRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.FindTextRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.FindTextReply> __Marshaller_com_so_pdfService_FindTextReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.FindTextReply.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.GetAcroFormRequest> __Marshaller_com_so_pdfService_GetAcroFormRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.GetAcroFormRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.GetAcroFormReply> __Marshaller_com_so_pdfService_GetAcroFormReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.GetAcroFormReply.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.UpdateFieldRequest> __Marshaller_com_so_pdfService_UpdateFieldRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.UpdateFieldRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.UpdateFieldReply> __Marshaller_com_so_pdfService_UpdateFieldReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.UpdateFieldReply.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.AddSignatureFieldRequest> __Marshaller_com_so_pdfService_AddSignatureFieldRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.AddSignatureFieldRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.AddSignatureFieldReply> __Marshaller_com_so_pdfService_AddSignatureFieldReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.AddSignatureFieldReply.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.PrepareSignatureRequest> __Marshaller_com_so_pdfService_PrepareSignatureRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.PrepareSignatureRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.PrepareSignatureReply> __Marshaller_com_so_pdfService_PrepareSignatureReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.PrepareSignatureReply.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.SignDetachedRequest> __Marshaller_com_so_pdfService_SignDetachedRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.SignDetachedRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.SignDetachedReply> __Marshaller_com_so_pdfService_SignDetachedReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.SignDetachedReply.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.GetSignatureRequest> __Marshaller_com_so_pdfService_GetSignatureRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.GetSignatureRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.GetSignatureReply> __Marshaller_com_so_pdfService_GetSignatureReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.GetSignatureReply.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.DrawImageRequest> __Marshaller_com_so_pdfService_DrawImageRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.DrawImageRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.DrawImageReply> __Marshaller_com_so_pdfService_DrawImageReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.DrawImageReply.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.PrintPathRequest> __Marshaller_com_so_pdfService_PrintPathRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.PrintPathRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.PrintPathReply> __Marshaller_com_so_pdfService_PrintPathReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.PrintPathReply.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.PrintServicesRequest> __Marshaller_com_so_pdfService_PrintServicesRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.PrintServicesRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.PrintServicesReply> __Marshaller_com_so_pdfService_PrintServicesReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.PrintServicesReply.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.ExtractTextRequest> __Marshaller_com_so_pdfService_ExtractTextRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.ExtractTextRequest.Parser));
    static readonly grpc::Marshaller<global::Com.So.PdfService.ExtractTextReply> __Marshaller_com_so_pdfService_ExtractTextReply = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, global::Com.So.PdfService.ExtractTextReply.Parser));

    static readonly grpc::Method<global::Com.So.PdfService.LoadPdfRequest, global::Com.So.PdfService.LoadPdfReply> __Method_LoadPdf = new grpc::Method<global::Com.So.PdfService.LoadPdfRequest, global::Com.So.PdfService.LoadPdfReply>(
        grpc::MethodType.ClientStreaming,
        __ServiceName,
        "LoadPdf",
        __Marshaller_com_so_pdfService_LoadPdfRequest,
        __Marshaller_com_so_pdfService_LoadPdfReply);

    static readonly grpc::Method<global::Com.So.PdfService.DownloadPdfRequest, global::Com.So.PdfService.DownloadPdfReply> __Method_DownloadPdf = new grpc::Method<global::Com.So.PdfService.DownloadPdfRequest, global::Com.So.PdfService.DownloadPdfReply>(
        grpc::MethodType.ServerStreaming,
        __ServiceName,
        "DownloadPdf",
        __Marshaller_com_so_pdfService_DownloadPdfRequest,
        __Marshaller_com_so_pdfService_DownloadPdfReply);

    static readonly grpc::Method<global::Com.So.PdfService.FreeRequest, global::Com.So.PdfService.FreeReply> __Method_Free = new grpc::Method<global::Com.So.PdfService.FreeRequest, global::Com.So.PdfService.FreeReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "Free",
        __Marshaller_com_so_pdfService_FreeRequest,
        __Marshaller_com_so_pdfService_FreeReply);

    static readonly grpc::Method<global::Com.So.PdfService.RenderPageRequest, global::Com.So.PdfService.RenderPageReply> __Method_RenderPage = new grpc::Method<global::Com.So.PdfService.RenderPageRequest, global::Com.So.PdfService.RenderPageReply>(
        grpc::MethodType.ServerStreaming,
        __ServiceName,
        "RenderPage",
        __Marshaller_com_so_pdfService_RenderPageRequest,
        __Marshaller_com_so_pdfService_RenderPageReply);

    static readonly grpc::Method<global::Com.So.PdfService.GetNumberOfPagesRequest, global::Com.So.PdfService.GetNumberOfPagesReply> __Method_GetNumberOfPages = new grpc::Method<global::Com.So.PdfService.GetNumberOfPagesRequest, global::Com.So.PdfService.GetNumberOfPagesReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetNumberOfPages",
        __Marshaller_com_so_pdfService_GetNumberOfPagesRequest,
        __Marshaller_com_so_pdfService_GetNumberOfPagesReply);

    static readonly grpc::Method<global::Com.So.PdfService.GetPagesRequest, global::Com.So.PdfService.GetPagesReply> __Method_GetPages = new grpc::Method<global::Com.So.PdfService.GetPagesRequest, global::Com.So.PdfService.GetPagesReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetPages",
        __Marshaller_com_so_pdfService_GetPagesRequest,
        __Marshaller_com_so_pdfService_GetPagesReply);

    static readonly grpc::Method<global::Com.So.PdfService.TerminateRequest, global::Com.So.PdfService.TerminateReply> __Method_Terminate = new grpc::Method<global::Com.So.PdfService.TerminateRequest, global::Com.So.PdfService.TerminateReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "Terminate",
        __Marshaller_com_so_pdfService_TerminateRequest,
        __Marshaller_com_so_pdfService_TerminateReply);

    static readonly grpc::Method<global::Com.So.PdfService.FindTextRequest, global::Com.So.PdfService.FindTextReply> __Method_FindText = new grpc::Method<global::Com.So.PdfService.FindTextRequest, global::Com.So.PdfService.FindTextReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "FindText",
        __Marshaller_com_so_pdfService_FindTextRequest,
        __Marshaller_com_so_pdfService_FindTextReply);

    static readonly grpc::Method<global::Com.So.PdfService.GetAcroFormRequest, global::Com.So.PdfService.GetAcroFormReply> __Method_GetAcroForm = new grpc::Method<global::Com.So.PdfService.GetAcroFormRequest, global::Com.So.PdfService.GetAcroFormReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetAcroForm",
        __Marshaller_com_so_pdfService_GetAcroFormRequest,
        __Marshaller_com_so_pdfService_GetAcroFormReply);

    static readonly grpc::Method<global::Com.So.PdfService.UpdateFieldRequest, global::Com.So.PdfService.UpdateFieldReply> __Method_UpdateField = new grpc::Method<global::Com.So.PdfService.UpdateFieldRequest, global::Com.So.PdfService.UpdateFieldReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "UpdateField",
        __Marshaller_com_so_pdfService_UpdateFieldRequest,
        __Marshaller_com_so_pdfService_UpdateFieldReply);

    static readonly grpc::Method<global::Com.So.PdfService.AddSignatureFieldRequest, global::Com.So.PdfService.AddSignatureFieldReply> __Method_AddSignatureField = new grpc::Method<global::Com.So.PdfService.AddSignatureFieldRequest, global::Com.So.PdfService.AddSignatureFieldReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "AddSignatureField",
        __Marshaller_com_so_pdfService_AddSignatureFieldRequest,
        __Marshaller_com_so_pdfService_AddSignatureFieldReply);

    static readonly grpc::Method<global::Com.So.PdfService.PrepareSignatureRequest, global::Com.So.PdfService.PrepareSignatureReply> __Method_PrepareSignature = new grpc::Method<global::Com.So.PdfService.PrepareSignatureRequest, global::Com.So.PdfService.PrepareSignatureReply>(
        grpc::MethodType.ClientStreaming,
        __ServiceName,
        "PrepareSignature",
        __Marshaller_com_so_pdfService_PrepareSignatureRequest,
        __Marshaller_com_so_pdfService_PrepareSignatureReply);

    static readonly grpc::Method<global::Com.So.PdfService.SignDetachedRequest, global::Com.So.PdfService.SignDetachedReply> __Method_SignDetached = new grpc::Method<global::Com.So.PdfService.SignDetachedRequest, global::Com.So.PdfService.SignDetachedReply>(
        grpc::MethodType.ClientStreaming,
        __ServiceName,
        "SignDetached",
        __Marshaller_com_so_pdfService_SignDetachedRequest,
        __Marshaller_com_so_pdfService_SignDetachedReply);

    static readonly grpc::Method<global::Com.So.PdfService.GetSignatureRequest, global::Com.So.PdfService.GetSignatureReply> __Method_GetSignature = new grpc::Method<global::Com.So.PdfService.GetSignatureRequest, global::Com.So.PdfService.GetSignatureReply>(
        grpc::MethodType.ServerStreaming,
        __ServiceName,
        "GetSignature",
        __Marshaller_com_so_pdfService_GetSignatureRequest,
        __Marshaller_com_so_pdfService_GetSignatureReply);

    static readonly grpc::Method<global::Com.So.PdfService.DrawImageRequest, global::Com.So.PdfService.DrawImageReply> __Method_DrawImage = new grpc::Method<global::Com.So.PdfService.DrawImageRequest, global::Com.So.PdfService.DrawImageReply>(
        grpc::MethodType.ClientStreaming,
        __ServiceName,
        "DrawImage",
        __Marshaller_com_so_pdfService_DrawImageRequest,
        __Marshaller_com_so_pdfService_DrawImageReply);

    static readonly grpc::Method<global::Com.So.PdfService.PrintPathRequest, global::Com.So.PdfService.PrintPathReply> __Method_PrintPath = new grpc::Method<global::Com.So.PdfService.PrintPathRequest, global::Com.So.PdfService.PrintPathReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "PrintPath",
        __Marshaller_com_so_pdfService_PrintPathRequest,
        __Marshaller_com_so_pdfService_PrintPathReply);

    static readonly grpc::Method<global::Com.So.PdfService.PrintServicesRequest, global::Com.So.PdfService.PrintServicesReply> __Method_PrintServices = new grpc::Method<global::Com.So.PdfService.PrintServicesRequest, global::Com.So.PdfService.PrintServicesReply>(
        grpc::MethodType.Unary,
        __ServiceName,
        "PrintServices",
        __Marshaller_com_so_pdfService_PrintServicesRequest,
        __Marshaller_com_so_pdfService_PrintServicesReply);

    static readonly grpc::Method<global::Com.So.PdfService.ExtractTextRequest, global::Com.So.PdfService.ExtractTextReply> __Method_ExtractText = new grpc::Method<global::Com.So.PdfService.ExtractTextRequest, global::Com.So.PdfService.ExtractTextReply>(
        grpc::MethodType.ServerStreaming,
        __ServiceName,
        "ExtractText",
        __Marshaller_com_so_pdfService_ExtractTextRequest,
        __Marshaller_com_so_pdfService_ExtractTextReply);

    /// <summary>Descriptor for this service.</summary>
    public static pbr::ServiceDescriptor Descriptor
    {
      get { return global::Com.So.PdfService.PdfServiceReflection.Descriptor.Services[1]; }
    }

    /// <summary>Base class for server-side implementations of PdfService</summary>
    [grpc::BindServiceMethod(typeof(PdfService), "BindService")]
    public abstract class PdfServiceBase
    {
      public virtual global::System.Threading.Tasks.Task<global::Com.So.PdfService.LoadPdfReply> LoadPdf(grpc::IAsyncStreamReader<global::Com.So.PdfService.LoadPdfRequest> requestStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task DownloadPdf(global::Com.So.PdfService.DownloadPdfRequest request, grpc::IServerStreamWriter<global::Com.So.PdfService.DownloadPdfReply> responseStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::Com.So.PdfService.FreeReply> Free(global::Com.So.PdfService.FreeRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task RenderPage(global::Com.So.PdfService.RenderPageRequest request, grpc::IServerStreamWriter<global::Com.So.PdfService.RenderPageReply> responseStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::Com.So.PdfService.GetNumberOfPagesReply> GetNumberOfPages(global::Com.So.PdfService.GetNumberOfPagesRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::Com.So.PdfService.GetPagesReply> GetPages(global::Com.So.PdfService.GetPagesRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::Com.So.PdfService.TerminateReply> Terminate(global::Com.So.PdfService.TerminateRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::Com.So.PdfService.FindTextReply> FindText(global::Com.So.PdfService.FindTextRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::Com.So.PdfService.GetAcroFormReply> GetAcroForm(global::Com.So.PdfService.GetAcroFormRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::Com.So.PdfService.UpdateFieldReply> UpdateField(global::Com.So.PdfService.UpdateFieldRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::Com.So.PdfService.AddSignatureFieldReply> AddSignatureField(global::Com.So.PdfService.AddSignatureFieldRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::Com.So.PdfService.PrepareSignatureReply> PrepareSignature(grpc::IAsyncStreamReader<global::Com.So.PdfService.PrepareSignatureRequest> requestStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::Com.So.PdfService.SignDetachedReply> SignDetached(grpc::IAsyncStreamReader<global::Com.So.PdfService.SignDetachedRequest> requestStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task GetSignature(global::Com.So.PdfService.GetSignatureRequest request, grpc::IServerStreamWriter<global::Com.So.PdfService.GetSignatureReply> responseStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::Com.So.PdfService.DrawImageReply> DrawImage(grpc::IAsyncStreamReader<global::Com.So.PdfService.DrawImageRequest> requestStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::Com.So.PdfService.PrintPathReply> PrintPath(global::Com.So.PdfService.PrintPathRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task<global::Com.So.PdfService.PrintServicesReply> PrintServices(global::Com.So.PdfService.PrintServicesRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      public virtual global::System.Threading.Tasks.Task ExtractText(global::Com.So.PdfService.ExtractTextRequest request, grpc::IServerStreamWriter<global::Com.So.PdfService.ExtractTextReply> responseStream, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

    }

    /// <summary>Creates service definition that can be registered with a server</summary>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    public static grpc::ServerServiceDefinition BindService(PdfServiceBase serviceImpl)
    {
      return grpc::ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_LoadPdf, serviceImpl.LoadPdf)
          .AddMethod(__Method_DownloadPdf, serviceImpl.DownloadPdf)
          .AddMethod(__Method_Free, serviceImpl.Free)
          .AddMethod(__Method_RenderPage, serviceImpl.RenderPage)
          .AddMethod(__Method_GetNumberOfPages, serviceImpl.GetNumberOfPages)
          .AddMethod(__Method_GetPages, serviceImpl.GetPages)
          .AddMethod(__Method_Terminate, serviceImpl.Terminate)
          .AddMethod(__Method_FindText, serviceImpl.FindText)
          .AddMethod(__Method_GetAcroForm, serviceImpl.GetAcroForm)
          .AddMethod(__Method_UpdateField, serviceImpl.UpdateField)
          .AddMethod(__Method_AddSignatureField, serviceImpl.AddSignatureField)
          .AddMethod(__Method_PrepareSignature, serviceImpl.PrepareSignature)
          .AddMethod(__Method_SignDetached, serviceImpl.SignDetached)
          .AddMethod(__Method_GetSignature, serviceImpl.GetSignature)
          .AddMethod(__Method_DrawImage, serviceImpl.DrawImage)
          .AddMethod(__Method_PrintPath, serviceImpl.PrintPath)
          .AddMethod(__Method_PrintServices, serviceImpl.PrintServices)
          .AddMethod(__Method_ExtractText, serviceImpl.ExtractText).Build();
    }

    /// <summary>Register service method with a service binder with or without implementation. Useful when customizing the services binding logic.
    /// Note: this method is part of an experimental API that can change or be removed without any prior notice.</summary>
    /// <param name="serviceBinder">Service methods will be bound by calling <c>AddMethod</c> on this object.</param>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    public static void BindService(grpc::ServiceBinderBase serviceBinder, PdfServiceBase serviceImpl)
    {
      serviceBinder.AddMethod(__Method_LoadPdf, serviceImpl == null ? null : new grpc::ClientStreamingServerMethod<global::Com.So.PdfService.LoadPdfRequest, global::Com.So.PdfService.LoadPdfReply>(serviceImpl.LoadPdf));
      serviceBinder.AddMethod(__Method_DownloadPdf, serviceImpl == null ? null : new grpc::ServerStreamingServerMethod<global::Com.So.PdfService.DownloadPdfRequest, global::Com.So.PdfService.DownloadPdfReply>(serviceImpl.DownloadPdf));
      serviceBinder.AddMethod(__Method_Free, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Com.So.PdfService.FreeRequest, global::Com.So.PdfService.FreeReply>(serviceImpl.Free));
      serviceBinder.AddMethod(__Method_RenderPage, serviceImpl == null ? null : new grpc::ServerStreamingServerMethod<global::Com.So.PdfService.RenderPageRequest, global::Com.So.PdfService.RenderPageReply>(serviceImpl.RenderPage));
      serviceBinder.AddMethod(__Method_GetNumberOfPages, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Com.So.PdfService.GetNumberOfPagesRequest, global::Com.So.PdfService.GetNumberOfPagesReply>(serviceImpl.GetNumberOfPages));
      serviceBinder.AddMethod(__Method_GetPages, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Com.So.PdfService.GetPagesRequest, global::Com.So.PdfService.GetPagesReply>(serviceImpl.GetPages));
      serviceBinder.AddMethod(__Method_Terminate, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Com.So.PdfService.TerminateRequest, global::Com.So.PdfService.TerminateReply>(serviceImpl.Terminate));
      serviceBinder.AddMethod(__Method_FindText, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Com.So.PdfService.FindTextRequest, global::Com.So.PdfService.FindTextReply>(serviceImpl.FindText));
      serviceBinder.AddMethod(__Method_GetAcroForm, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Com.So.PdfService.GetAcroFormRequest, global::Com.So.PdfService.GetAcroFormReply>(serviceImpl.GetAcroForm));
      serviceBinder.AddMethod(__Method_UpdateField, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Com.So.PdfService.UpdateFieldRequest, global::Com.So.PdfService.UpdateFieldReply>(serviceImpl.UpdateField));
      serviceBinder.AddMethod(__Method_AddSignatureField, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Com.So.PdfService.AddSignatureFieldRequest, global::Com.So.PdfService.AddSignatureFieldReply>(serviceImpl.AddSignatureField));
      serviceBinder.AddMethod(__Method_PrepareSignature, serviceImpl == null ? null : new grpc::ClientStreamingServerMethod<global::Com.So.PdfService.PrepareSignatureRequest, global::Com.So.PdfService.PrepareSignatureReply>(serviceImpl.PrepareSignature));
      serviceBinder.AddMethod(__Method_SignDetached, serviceImpl == null ? null : new grpc::ClientStreamingServerMethod<global::Com.So.PdfService.SignDetachedRequest, global::Com.So.PdfService.SignDetachedReply>(serviceImpl.SignDetached));
      serviceBinder.AddMethod(__Method_GetSignature, serviceImpl == null ? null : new grpc::ServerStreamingServerMethod<global::Com.So.PdfService.GetSignatureRequest, global::Com.So.PdfService.GetSignatureReply>(serviceImpl.GetSignature));
      serviceBinder.AddMethod(__Method_DrawImage, serviceImpl == null ? null : new grpc::ClientStreamingServerMethod<global::Com.So.PdfService.DrawImageRequest, global::Com.So.PdfService.DrawImageReply>(serviceImpl.DrawImage));
      serviceBinder.AddMethod(__Method_PrintPath, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Com.So.PdfService.PrintPathRequest, global::Com.So.PdfService.PrintPathReply>(serviceImpl.PrintPath));
      serviceBinder.AddMethod(__Method_PrintServices, serviceImpl == null ? null : new grpc::UnaryServerMethod<global::Com.So.PdfService.PrintServicesRequest, global::Com.So.PdfService.PrintServicesReply>(serviceImpl.PrintServices));
      serviceBinder.AddMethod(__Method_ExtractText, serviceImpl == null ? null : new grpc::ServerStreamingServerMethod<global::Com.So.PdfService.ExtractTextRequest, global::Com.So.PdfService.ExtractTextReply>(serviceImpl.ExtractText));
    }

    /// <summary>Client for PdfService</summary>
    public class PdfServiceClient : grpc::ClientBase<PdfServiceClient>
    {
      /// <summary>Creates a new client for PdfService</summary>
      /// <param name="channel">The channel to use to make remote calls.</param>
      public PdfServiceClient(grpc::ChannelBase channel) : base(channel)
      {
      }
      /// <summary>Creates a new client for PdfService that uses a custom <c>CallInvoker</c>.</summary>
      /// <param name="callInvoker">The callInvoker to use to make remote calls.</param>
      public PdfServiceClient(grpc::CallInvoker callInvoker) : base(callInvoker)
      {
      }
      /// <summary>Protected parameterless constructor to allow creation of test doubles.</summary>
      protected PdfServiceClient() : base()
      {
      }
      /// <summary>Protected constructor to allow creation of configured clients.</summary>
      /// <param name="configuration">The client configuration.</param>
      protected PdfServiceClient(ClientBaseConfiguration configuration) : base(configuration)
      {
      }

      public virtual grpc::AsyncClientStreamingCall<global::Com.So.PdfService.LoadPdfRequest, global::Com.So.PdfService.LoadPdfReply> LoadPdf(grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return LoadPdf(new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncClientStreamingCall<global::Com.So.PdfService.LoadPdfRequest, global::Com.So.PdfService.LoadPdfReply> LoadPdf(grpc::CallOptions options)
      {
        return CallInvoker.AsyncClientStreamingCall(__Method_LoadPdf, null, options);
      }
      public virtual grpc::AsyncServerStreamingCall<global::Com.So.PdfService.DownloadPdfReply> DownloadPdf(global::Com.So.PdfService.DownloadPdfRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return DownloadPdf(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncServerStreamingCall<global::Com.So.PdfService.DownloadPdfReply> DownloadPdf(global::Com.So.PdfService.DownloadPdfRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncServerStreamingCall(__Method_DownloadPdf, null, options, request);
      }
      public virtual global::Com.So.PdfService.FreeReply Free(global::Com.So.PdfService.FreeRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return Free(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::Com.So.PdfService.FreeReply Free(global::Com.So.PdfService.FreeRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_Free, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.FreeReply> FreeAsync(global::Com.So.PdfService.FreeRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return FreeAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.FreeReply> FreeAsync(global::Com.So.PdfService.FreeRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_Free, null, options, request);
      }
      public virtual grpc::AsyncServerStreamingCall<global::Com.So.PdfService.RenderPageReply> RenderPage(global::Com.So.PdfService.RenderPageRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return RenderPage(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncServerStreamingCall<global::Com.So.PdfService.RenderPageReply> RenderPage(global::Com.So.PdfService.RenderPageRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncServerStreamingCall(__Method_RenderPage, null, options, request);
      }
      public virtual global::Com.So.PdfService.GetNumberOfPagesReply GetNumberOfPages(global::Com.So.PdfService.GetNumberOfPagesRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetNumberOfPages(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::Com.So.PdfService.GetNumberOfPagesReply GetNumberOfPages(global::Com.So.PdfService.GetNumberOfPagesRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_GetNumberOfPages, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.GetNumberOfPagesReply> GetNumberOfPagesAsync(global::Com.So.PdfService.GetNumberOfPagesRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetNumberOfPagesAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.GetNumberOfPagesReply> GetNumberOfPagesAsync(global::Com.So.PdfService.GetNumberOfPagesRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_GetNumberOfPages, null, options, request);
      }
      public virtual global::Com.So.PdfService.GetPagesReply GetPages(global::Com.So.PdfService.GetPagesRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetPages(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::Com.So.PdfService.GetPagesReply GetPages(global::Com.So.PdfService.GetPagesRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_GetPages, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.GetPagesReply> GetPagesAsync(global::Com.So.PdfService.GetPagesRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetPagesAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.GetPagesReply> GetPagesAsync(global::Com.So.PdfService.GetPagesRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_GetPages, null, options, request);
      }
      public virtual global::Com.So.PdfService.TerminateReply Terminate(global::Com.So.PdfService.TerminateRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return Terminate(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::Com.So.PdfService.TerminateReply Terminate(global::Com.So.PdfService.TerminateRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_Terminate, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.TerminateReply> TerminateAsync(global::Com.So.PdfService.TerminateRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return TerminateAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.TerminateReply> TerminateAsync(global::Com.So.PdfService.TerminateRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_Terminate, null, options, request);
      }
      public virtual global::Com.So.PdfService.FindTextReply FindText(global::Com.So.PdfService.FindTextRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return FindText(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::Com.So.PdfService.FindTextReply FindText(global::Com.So.PdfService.FindTextRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_FindText, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.FindTextReply> FindTextAsync(global::Com.So.PdfService.FindTextRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return FindTextAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.FindTextReply> FindTextAsync(global::Com.So.PdfService.FindTextRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_FindText, null, options, request);
      }
      public virtual global::Com.So.PdfService.GetAcroFormReply GetAcroForm(global::Com.So.PdfService.GetAcroFormRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetAcroForm(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::Com.So.PdfService.GetAcroFormReply GetAcroForm(global::Com.So.PdfService.GetAcroFormRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_GetAcroForm, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.GetAcroFormReply> GetAcroFormAsync(global::Com.So.PdfService.GetAcroFormRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetAcroFormAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.GetAcroFormReply> GetAcroFormAsync(global::Com.So.PdfService.GetAcroFormRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_GetAcroForm, null, options, request);
      }
      public virtual global::Com.So.PdfService.UpdateFieldReply UpdateField(global::Com.So.PdfService.UpdateFieldRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return UpdateField(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::Com.So.PdfService.UpdateFieldReply UpdateField(global::Com.So.PdfService.UpdateFieldRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_UpdateField, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.UpdateFieldReply> UpdateFieldAsync(global::Com.So.PdfService.UpdateFieldRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return UpdateFieldAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.UpdateFieldReply> UpdateFieldAsync(global::Com.So.PdfService.UpdateFieldRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_UpdateField, null, options, request);
      }
      public virtual global::Com.So.PdfService.AddSignatureFieldReply AddSignatureField(global::Com.So.PdfService.AddSignatureFieldRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return AddSignatureField(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::Com.So.PdfService.AddSignatureFieldReply AddSignatureField(global::Com.So.PdfService.AddSignatureFieldRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_AddSignatureField, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.AddSignatureFieldReply> AddSignatureFieldAsync(global::Com.So.PdfService.AddSignatureFieldRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return AddSignatureFieldAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.AddSignatureFieldReply> AddSignatureFieldAsync(global::Com.So.PdfService.AddSignatureFieldRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_AddSignatureField, null, options, request);
      }
      public virtual grpc::AsyncClientStreamingCall<global::Com.So.PdfService.PrepareSignatureRequest, global::Com.So.PdfService.PrepareSignatureReply> PrepareSignature(grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return PrepareSignature(new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncClientStreamingCall<global::Com.So.PdfService.PrepareSignatureRequest, global::Com.So.PdfService.PrepareSignatureReply> PrepareSignature(grpc::CallOptions options)
      {
        return CallInvoker.AsyncClientStreamingCall(__Method_PrepareSignature, null, options);
      }
      public virtual grpc::AsyncClientStreamingCall<global::Com.So.PdfService.SignDetachedRequest, global::Com.So.PdfService.SignDetachedReply> SignDetached(grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return SignDetached(new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncClientStreamingCall<global::Com.So.PdfService.SignDetachedRequest, global::Com.So.PdfService.SignDetachedReply> SignDetached(grpc::CallOptions options)
      {
        return CallInvoker.AsyncClientStreamingCall(__Method_SignDetached, null, options);
      }
      public virtual grpc::AsyncServerStreamingCall<global::Com.So.PdfService.GetSignatureReply> GetSignature(global::Com.So.PdfService.GetSignatureRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return GetSignature(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncServerStreamingCall<global::Com.So.PdfService.GetSignatureReply> GetSignature(global::Com.So.PdfService.GetSignatureRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncServerStreamingCall(__Method_GetSignature, null, options, request);
      }
      public virtual grpc::AsyncClientStreamingCall<global::Com.So.PdfService.DrawImageRequest, global::Com.So.PdfService.DrawImageReply> DrawImage(grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return DrawImage(new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncClientStreamingCall<global::Com.So.PdfService.DrawImageRequest, global::Com.So.PdfService.DrawImageReply> DrawImage(grpc::CallOptions options)
      {
        return CallInvoker.AsyncClientStreamingCall(__Method_DrawImage, null, options);
      }
      public virtual global::Com.So.PdfService.PrintPathReply PrintPath(global::Com.So.PdfService.PrintPathRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return PrintPath(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::Com.So.PdfService.PrintPathReply PrintPath(global::Com.So.PdfService.PrintPathRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_PrintPath, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.PrintPathReply> PrintPathAsync(global::Com.So.PdfService.PrintPathRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return PrintPathAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.PrintPathReply> PrintPathAsync(global::Com.So.PdfService.PrintPathRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_PrintPath, null, options, request);
      }
      public virtual global::Com.So.PdfService.PrintServicesReply PrintServices(global::Com.So.PdfService.PrintServicesRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return PrintServices(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual global::Com.So.PdfService.PrintServicesReply PrintServices(global::Com.So.PdfService.PrintServicesRequest request, grpc::CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_PrintServices, null, options, request);
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.PrintServicesReply> PrintServicesAsync(global::Com.So.PdfService.PrintServicesRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return PrintServicesAsync(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncUnaryCall<global::Com.So.PdfService.PrintServicesReply> PrintServicesAsync(global::Com.So.PdfService.PrintServicesRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_PrintServices, null, options, request);
      }
      public virtual grpc::AsyncServerStreamingCall<global::Com.So.PdfService.ExtractTextReply> ExtractText(global::Com.So.PdfService.ExtractTextRequest request, grpc::Metadata headers = null, global::System.DateTime? deadline = null, global::System.Threading.CancellationToken cancellationToken = default(global::System.Threading.CancellationToken))
      {
        return ExtractText(request, new grpc::CallOptions(headers, deadline, cancellationToken));
      }
      public virtual grpc::AsyncServerStreamingCall<global::Com.So.PdfService.ExtractTextReply> ExtractText(global::Com.So.PdfService.ExtractTextRequest request, grpc::CallOptions options)
      {
        return CallInvoker.AsyncServerStreamingCall(__Method_ExtractText, null, options, request);
      }
      /// <summary>Creates a new instance of client from given <c>ClientBaseConfiguration</c>.</summary>
      protected override PdfServiceClient NewInstance(ClientBaseConfiguration configuration)
      {
        return new PdfServiceClient(configuration);
      }
    }

  }
}
#endregion
