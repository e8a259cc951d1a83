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

    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Products that have no stock tracking type get 0 before the column becomes not null,
        // and inserts that leave it out get 0 as well.
        migrationBuilder.AlterColumn<int>(
            name: "StockTrackingType",
            table: "Products",
            type: "int",
            nullable: false,
            defaultValue: 0,
            oldClrType: typeof(int),
            oldType: "int",
            oldNullable: true);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // The column takes nulls again and loses its default. The products that were set to 0
        // keep 0, since they can't be told from the ones that had it before.
        migrationBuilder.AlterColumn<int>(
            name: "StockTrackingType",
            table: "Products",
            type: "int",
            nullable: true,
            oldClrType: typeof(int),
            oldType: "int",
            oldDefaultValue: 0);
    }
}
