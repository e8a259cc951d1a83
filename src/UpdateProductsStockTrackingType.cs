using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Shared.Data.DbContexts;
#nullable disable
namespace Migrations.SqlServer.Data.Migrations;

public partial class UpdateProductsStockTrackingType : Migration
{
    /// <summary>
    /// Empty constructor; EF Core creates migrations through a parameterless constructor.
    /// </summary>
    public UpdateProductsStockTrackingType()
    {
    }
}
