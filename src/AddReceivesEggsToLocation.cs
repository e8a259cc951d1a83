using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;
#nullable disable

namespace Migrations.SqlServer.Data.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20250421140902_AddReceivesEggsToLocation")]
public partial class AddReceivesEggsToLocation : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Existing locations get false, so none of them receives eggs until it is set.
        migrationBuilder.AddColumn<bool>(
            name: "ReceivesEggs",
            table: "Locations",
            type: "bit",
            nullable: false,
            defaultValue: false);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // The column's default constraint goes with it, and every location's flag is lost.
        migrationBuilder.DropColumn(
            name: "ReceivesEggs",
            table: "Locations");
    }
}
