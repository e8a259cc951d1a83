/*
 * Adds the packaging_material_allocation table through an Entity Framework Core migration, and
 * drops it again when the migration is rolled back. Up first creates the table with its columns,
 * primary key and two foreign keys to users, then builds one index per foreign key column. Rows
 * carry audit columns for who created, last updated and deleted them. Deletion is marked with
 * is_deleted, while deleted_by and deleted_date stay null until then. Down undoes Up by dropping
 * the whole table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.SqlServer.Data.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250429134305_AddPackagingMaterialAllocationTable")]
    public partial class AddPackagingMaterialAllocationTable : Migration
    {
        /// <inheritdoc />
#pragma warning disable CA1506 // Avoid excessive class coupling
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The decimal(18,2) columns keep two places after the point, so a value sent as 12.345
            // is stored with two decimals. The table gives no column a default, so every insert
            // must supply each non-nullable value, id included.
            migrationBuilder.CreateTable(
                name: "packaging_material_allocation",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    packaging_type = table.Column<int>(type: "int", nullable: false),
                    dynamic_measurement1 = table.Column<decimal>(type: "decimal(18,2)", nullable: false),
                    reusable_times = table.Column<int>(type: "int", precision: 3, nullable: false),
                    material_cost = table.Column<decimal>(type: "decimal(18,2)", precision: 5, nullable: false),
                    material_unit_of_measurement = table.Column<int>(type: "int", nullable: false),
                    production_output = table.Column<int>(type: "int", precision: 3, nullable: false),
                    created_by = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    created_date = table.Column<DateTime>(type: "datetime2", nullable: false),
                    last_updated_by = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    last_updated_date = table.Column<DateTime>(type: "datetime2", nullable: false),
                    deleted_by = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    deleted_date = table.Column<DateTime>(type: "datetime2", nullable: true),
                    is_deleted = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Each row is identified only by id, and inserts fail on a repeated id.
                    table.PrimaryKey("PK_packaging_material_allocation", x => x.id);
                    // Cascade means that deleting a user removes every allocation row that user
                    // created, whether or not its is_deleted flag is set.
                    table.ForeignKey(
                        name: "FK_packaging_material_allocation_users_created_by",
                        column: x => x.created_by,
                        principalTable: "users",
                        principalColumn: "user_id",
                        onDelete: ReferentialAction.Cascade);
                    // This one restricts, as SQL Server allows only one cascade path from users to
                    // this table: a user who last updated rows that still exist can't be deleted.
                    // deleted_by has no foreign key, so it is never checked against users.
                    table.ForeignKey(
                        name: "FK_packaging_material_allocation_users_last_updated_by",
                        column: x => x.last_updated_by,
                        principalTable: "users",
                        principalColumn: "user_id",
                        onDelete: ReferentialAction.Restrict);
                });

            // An index on created_by lets the cascade from users find a deleted user's rows
            // without scanning the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_packaging_material_allocation_created_by",
                table: "packaging_material_allocation",
                column: "created_by");

            // This does the same for last_updated_by, whose key is checked when a user is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_packaging_material_allocation_last_updated_by",
                table: "packaging_material_allocation",
                column: "last_updated_by");
        }
#pragma warning restore CA1506 // Avoid excessive class coupling

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also drops its keys and indexes, so nothing else needs to be
            // undone, but all of its rows are lost.
            migrationBuilder.DropTable(
                name: "packaging_material_allocation");
        }
    }
}
