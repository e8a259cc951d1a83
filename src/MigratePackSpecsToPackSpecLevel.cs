namespace Migrations.SqlServer.Data.Migrations;


using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

using Shared.Data.DbContexts;

[DbContext(typeof(AppDbContext))]
[Migration("20250603141721_MigratePackSpecsToPackSpecLevel")]
public partial class MigratePackSpecsToPackSpecLevel : Migration {
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder) {
        // Every filled RV slot of every configuration becomes one level, numbered by its slot;
        // empty slots give no row. The RV columns keep their values.
        migrationBuilder.Sql(@"
INSERT INTO [PackSpecLevels] ([PackSpecConfigurationId], [Level], [RealVolumeId])
SELECT [c].[Id], [s].[Level], [s].[RealVolumeId]
FROM [PackSpecConfigurations] AS [c]
CROSS APPLY (VALUES
    (1, [c].[RV01Id]), (2, [c].[RV02Id]), (3, [c].[RV03Id]), (4, [c].[RV04Id]),
    (5, [c].[RV05Id]), (6, [c].[RV06Id]), (7, [c].[RV07Id]), (8, [c].[RV08Id]),
    (9, [c].[RV09Id]), (10, [c].[RV10Id]), (11, [c].[RV11Id])
) AS [s]([Level], [RealVolumeId])
WHERE [s].[RealVolumeId] IS NOT NULL;");
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder) {
        // Every level is deleted. The RV columns still hold every slot, so nothing is lost.
        migrationBuilder.Sql("DELETE FROM [PackSpecLevels];");
    }
}
