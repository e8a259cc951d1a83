using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.SqlServer.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20251006154149_BackfillEggGraderVirtualLocations")]
    public partial class BackfillEggGraderVirtualLocations : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each egg grader with no location yet gets a virtual one under its own name, which
            // receives eggs. Graders that have a location already get none.
            migrationBuilder.Sql(@"
INSERT INTO [Locations] ([Name], [EggGraderId], [IsVirtual], [ReceivesEggs])
SELECT [g].[Name], [g].[Id], CAST(1 AS bit), CAST(1 AS bit)
FROM [EggGraders] AS [g]
WHERE NOT EXISTS (
    SELECT 1 FROM [Locations] AS [l] WHERE [l].[EggGraderId] = [g].[Id]);");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Every virtual location linked to a grader is deleted, whether Up made it or not.
            migrationBuilder.Sql(
                "DELETE FROM [Locations] WHERE [IsVirtual] = CAST(1 AS bit) AND [EggGraderId] IS NOT NULL;");
        }
    }
}
