using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Shared.Data.DbContexts;


#nullable disable

namespace Migrations.SqlServer.Data.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20250616151716_AddConfirmedDocumentStatus")]
public partial class AddConfirmedDocumentStatus : Migration
{
    /// <summary>
    /// EF Core discovers this migration through the Migration and DbContext attributes, so the
    /// parameterless constructor must remain public.
    /// </summary>
    public AddConfirmedDocumentStatus()
    {
    }

    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Id is an identity column, so SQL Server numbers the new status.
        migrationBuilder.InsertData(
            table: "DocumentStatuses",
            column: "Name",
            columnType: "nvarchar(max)",
            value: "Confirmed");
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // This removes every status named Confirmed, not only the one that Up inserted.
        migrationBuilder.DeleteData(
            table: "DocumentStatuses",
            keyColumn: "Name",
            keyColumnType: "nvarchar(max)",
            keyValue: "Confirmed");
    }
}
