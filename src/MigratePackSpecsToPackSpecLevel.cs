namespace Migrations.SqlServer.Data.Migrations;


using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

using Shared.Data.DbContexts;

[DbContext(typeof(AppDbContext))]
[Migration("20250603141721_MigratePackSpecsToPackSpecLevel")]
public partial class MigratePackSpecsToPackSpecLevel : Migration {
}
