/*
 * Renames the DocumentTypes column OperationType to OperationTypeCode when applied, and renames it
 * back to OperationType when the migration is reverted.
 */
namespace Migrations.SqlServer.Data.Migrations;

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

[DbContext(typeof(AppDbContext))]
[Migration("20250722143109_RenameOperationTypeToOperationTypeCodeInDocumentType")]
public partial class RenameOperationTypeToOperationTypeCodeInDocumentType : Migration
{
    /// <summary>
    /// EF Core finds this migration through its attributes and creates it with this parameterless
    /// constructor.
    /// </summary>
    public RenameOperationTypeToOperationTypeCodeInDocumentType()
    {
    }

    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // sp_rename keeps the column's values, type and constraints; only its name changes.
        migrationBuilder.RenameColumn(
            name: "OperationType",
            table: "DocumentTypes",
            newName: "OperationTypeCode");
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Mirrors Up with the names swapped, so a rollback brings back the earlier column name.
        migrationBuilder.RenameColumn(
            name: "OperationTypeCode",
            table: "DocumentTypes",
            newName: "OperationType");
    }
}
