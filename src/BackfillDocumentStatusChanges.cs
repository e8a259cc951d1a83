using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

namespace Migrations.SqlServer.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250801110920_BackfillDocumentStatusChanges")]
    public partial class BackfillDocumentStatusChanges : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each document with no status change yet gets one to its current status, dated at
            // its creation. Documents that already have changes are left as they are.
            migrationBuilder.Sql(@"
INSERT INTO [DocumentStatusChanges] ([DocumentId], [DocumentStatusId], [ChangedAt])
SELECT [d].[Id], [d].[DocumentStatusId], [d].[CreatedAt]
FROM [Documents] AS [d]
WHERE NOT EXISTS (
    SELECT 1 FROM [DocumentStatusChanges] AS [c] WHERE [c].[DocumentId] = [d].[Id]);");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The backfilled changes can't be told from recorded ones, so they stay.
        }
    }
}
