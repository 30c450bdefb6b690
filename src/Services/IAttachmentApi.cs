using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Refit;
using SendMessageManagerFrontend.Configuration;
using SendMessageManagerFrontend.DTOs;
namespace SendMessageManagerFrontend.Services
{
    /// <summary>
    /// 📎 קריאות API למרכז הקבצים (דורש אימות)
    /// </summary>
    public interface IAttachmentApi
    {
        /// <summary>
        /// 📁 רשימת קבצים מMinIO
        /// </summary>
        [Get("/api/v1/attachments")]
        Task<ApiResponse<FileListResponse>> GetAttachmentsAsync(
            [Query] string bucket = "all",
            [Query] string folder = "en",
            [Query] int? page = null,
            [Query] int? pageSize = null);

        /// <summary>
        /// ⬆️ העלאת קובץ
        /// </summary>
        [Multipart]
        [Post("/api/v1/attachments/upload")]
        Task<ApiResponse<UploadAttachmentResponse>> UploadAsync([AliasAs("file")] StreamPart file);

        /// <summary>
        /// 🔗 מידע על קובץ
        /// </summary>
        [Get("/api/v1/attachments/{id}")]
        Task<ApiResponse<AttachmentDto>> GetAttachmentAsync(Guid id);
    }
}
