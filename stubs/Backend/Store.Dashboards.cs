// Stands in for the app's server: each user's dashboards, with their widgets inside.
using SendMessageManagerFrontend.DTOs;

namespace Backend;

public partial class Store
{
    public List<Owned<DashboardDto>> Dashboards { get; } = new();
}
