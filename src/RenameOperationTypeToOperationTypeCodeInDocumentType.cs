#pragma warning disable CS8981
namespace Migrations.SqlServer.Data.Migrations;

using Microsoft.EntityFrameworkCore.Migrations;

public partial class RenameOperationTypeToOperationTypeCodeInDocumentType : Migration
{
    /// <summary>
    /// Parameterless and public so EF Core tooling can instantiate this migration.
    /// </summary>
    public RenameOperationTypeToOperationTypeCodeInDocumentType()
    {
    }
}
