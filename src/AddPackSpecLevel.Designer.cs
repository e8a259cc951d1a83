namespace Migrations.SqlServer.Data.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(Shared.Data.DbContexts.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20250603141220_AddPackSpecLevel")]
    public partial class AddPackSpecLevel : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        public AddPackSpecLevel() { }
    }
}
