/*
 * Declares a DELETE route that removes the contact given by contactId from the contact group given
 * by id.
 */
namespace SendMessageManagerFrontend.Services;
using Refit;

public partial interface IContactGroupApi
{
    [Delete("/api/v1/contactgroups/{id}/contacts/{contactId}")]
    System.Threading.Tasks.Task<ApiResponse<object>> RemoveContactFromGroupAsync(global::System.Guid id, global::System.Guid contactId);
}
