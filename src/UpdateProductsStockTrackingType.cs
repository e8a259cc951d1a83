using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Shared.Data.DbContexts;
#nullable disable
namespace Migrations.SqlServer.Data.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20250910094527_UpdateProductsStockTrackingType")]
public partial class UpdateProductsStockTrackingType : Migration
{
    /// <summary>
    /// Empty constructor; EF Core creates migrations through a parameterless constructor.
    /// </summary>
    public UpdateProductsStockTrackingType()
    {
    }
}
