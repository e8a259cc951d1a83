using Microsoft.EntityFrameworkCore;

namespace Shared.Data.DbContexts;

/// <summary>
/// The program's context as its migrations see it. Each migration names its tables as strings,
/// so the context maps no entity.
/// </summary>
public class AppDbContext : DbContext
{
    public AppDbContext(DbContextOptions<AppDbContext> options)
        : base(options)
    {
    }
}
