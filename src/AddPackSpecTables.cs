/*
 * Adds two SQL Server tables through an Entity Framework Core migration: MachinePackSpecs, tied to
 * a machine, and PackSpecConfigurations, which links a pack method, an optional machine pack spec
 * and up to eleven optional RealVolumes rows. Up creates the tables in dependency order, then adds
 * one non-unique index per foreign key column, and Down drops both tables in the reverse order. Up
 * assumes the Machines, PackMethods and RealVolumes tables already exist, since the new foreign
 * keys point at them.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;

#nullable disable

namespace Migrations.SqlServer.Data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250424151025_AddPackSpecTables")]
    public partial class AddPackSpecTables : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // This table is created first because PackSpecConfigurations declares a foreign key to
            // it, and SQL Server rejects a constraint whose principal table does not yet exist. Id
            // is an identity starting at 1 and rising by 1. CreatedAt is filled with the server's
            // UTC time when an insert leaves it out. PackSpecConfigurationId is a required int
            // with no constraint declared in this migration, so the database does not check it
            // against any table.
            migrationBuilder.CreateTable(
                name: "MachinePackSpecs",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    MachineId = table.Column<int>(type: "int", nullable: false),
                    PackSpecConfigurationId = table.Column<int>(type: "int", nullable: false),
                    CountPerLayer = table.Column<int>(type: "int", nullable: false),
                    MaxLayer = table.Column<int>(type: "int", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "SYSUTCDATETIME()")
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MachinePackSpecs", x => x.Id);
                    // With Cascade, deleting a Machines row also deletes its MachinePackSpecs
                    // rows. That delete fails instead if any PackSpecConfigurations row still
                    // points at one of those rows, because that reference has no delete action.
                    table.ForeignKey(
                        name: "FK_MachinePackSpecs_Machines_MachineId",
                        column: x => x.MachineId,
                        principalTable: "Machines",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // SpecLayout is capped at 20 characters, so a longer value makes the insert or update
            // fail, while SpecName has no length limit. IsDeleted has no default, so every insert
            // must supply it. MachinePackSpecId and the eleven RV columns are nullable, and a null
            // value is not checked against its principal table.
            migrationBuilder.CreateTable(
                name: "PackSpecConfigurations",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SpecName = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    SpecLayout = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
                    MachinePackSpecId = table.Column<int>(type: "int", nullable: true),
                    RV01Id = table.Column<int>(type: "int", nullable: true),
                    RV02Id = table.Column<int>(type: "int", nullable: true),
                    RV03Id = table.Column<int>(type: "int", nullable: true),
                    RV04Id = table.Column<int>(type: "int", nullable: true),
                    RV05Id = table.Column<int>(type: "int", nullable: true),
                    RV06Id = table.Column<int>(type: "int", nullable: true),
                    RV07Id = table.Column<int>(type: "int", nullable: true),
                    RV08Id = table.Column<int>(type: "int", nullable: true),
                    RV09Id = table.Column<int>(type: "int", nullable: true),
                    RV10Id = table.Column<int>(type: "int", nullable: true),
                    RV11Id = table.Column<int>(type: "int", nullable: true),
                    PackMethodId = table.Column<int>(type: "int", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "SYSUTCDATETIME()"),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PackSpecConfigurations", x => x.Id);
                    // No onDelete is given, so the constraint takes no action on delete: a
                    // MachinePackSpecs row cannot be deleted while any configuration refers to it.
                    table.ForeignKey(
                        name: "FK_PackSpecConfigurations_MachinePackSpecs_MachinePackSpecId",
                        column: x => x.MachinePackSpecId,
                        principalTable: "MachinePackSpecs",
                        principalColumn: "Id");
                    // Deleting a PackMethods row removes every configuration that uses it.
                    // PackMethodId is required, so each configuration must name an existing pack
                    // method.
                    table.ForeignKey(
                        name: "FK_PackSpecConfigurations_PackMethods_PackMethodId",
                        column: x => x.PackMethodId,
                        principalTable: "PackMethods",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The eleven RV foreign keys that start here share one shape, one per slot,
                    // each pointing to RealVolumes.Id with no delete action. As a result, a
                    // RealVolumes row referenced from any slot of any configuration cannot be
                    // deleted. Two slots of the same row may point to the same RealVolumes row,
                    // since nothing here forbids it.
                    table.ForeignKey(
                        name: "FK_PackSpecConfigurations_RealVolumes_RV01Id",
                        column: x => x.RV01Id,
                        principalTable: "RealVolumes",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackSpecConfigurations_RealVolumes_RV02Id",
                        column: x => x.RV02Id,
                        principalTable: "RealVolumes",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackSpecConfigurations_RealVolumes_RV03Id",
                        column: x => x.RV03Id,
                        principalTable: "RealVolumes",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackSpecConfigurations_RealVolumes_RV04Id",
                        column: x => x.RV04Id,
                        principalTable: "RealVolumes",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackSpecConfigurations_RealVolumes_RV05Id",
                        column: x => x.RV05Id,
                        principalTable: "RealVolumes",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackSpecConfigurations_RealVolumes_RV06Id",
                        column: x => x.RV06Id,
                        principalTable: "RealVolumes",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackSpecConfigurations_RealVolumes_RV07Id",
                        column: x => x.RV07Id,
                        principalTable: "RealVolumes",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackSpecConfigurations_RealVolumes_RV08Id",
                        column: x => x.RV08Id,
                        principalTable: "RealVolumes",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackSpecConfigurations_RealVolumes_RV09Id",
                        column: x => x.RV09Id,
                        principalTable: "RealVolumes",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackSpecConfigurations_RealVolumes_RV10Id",
                        column: x => x.RV10Id,
                        principalTable: "RealVolumes",
                        principalColumn: "Id");
                    table.ForeignKey(
                        name: "FK_PackSpecConfigurations_RealVolumes_RV11Id",
                        column: x => x.RV11Id,
                        principalTable: "RealVolumes",
                        principalColumn: "Id");
                });

            // SQL Server does not index foreign key columns on its own. These non-unique indexes
            // speed up joins on each column and the lookups the database runs when a principal row
            // is deleted. Because they are non-unique, one machine can have many MachinePackSpecs
            // rows.
            migrationBuilder.CreateIndex(
                name: "IX_MachinePackSpecs_MachineId",
                table: "MachinePackSpecs",
                column: "MachineId");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecConfigurations_MachinePackSpecId",
                table: "PackSpecConfigurations",
                column: "MachinePackSpecId");

            // The index on PackMethodId lets the cascade from PackMethods find the configurations
            // it must delete without scanning the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_PackSpecConfigurations_PackMethodId",
                table: "PackSpecConfigurations",
                column: "PackMethodId");

            // Each RV slot gets its own index, eleven in all. Checking whether a given RealVolumes
            // row is in use therefore means testing all eleven columns, each through its own
            // index.
            migrationBuilder.CreateIndex(
                name: "IX_PackSpecConfigurations_RV01Id",
                table: "PackSpecConfigurations",
                column: "RV01Id");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecConfigurations_RV02Id",
                table: "PackSpecConfigurations",
                column: "RV02Id");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecConfigurations_RV03Id",
                table: "PackSpecConfigurations",
                column: "RV03Id");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecConfigurations_RV04Id",
                table: "PackSpecConfigurations",
                column: "RV04Id");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecConfigurations_RV05Id",
                table: "PackSpecConfigurations",
                column: "RV05Id");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecConfigurations_RV06Id",
                table: "PackSpecConfigurations",
                column: "RV06Id");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecConfigurations_RV07Id",
                table: "PackSpecConfigurations",
                column: "RV07Id");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecConfigurations_RV08Id",
                table: "PackSpecConfigurations",
                column: "RV08Id");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecConfigurations_RV09Id",
                table: "PackSpecConfigurations",
                column: "RV09Id");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecConfigurations_RV10Id",
                table: "PackSpecConfigurations",
                column: "RV10Id");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecConfigurations_RV11Id",
                table: "PackSpecConfigurations",
                column: "RV11Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // PackSpecConfigurations is dropped first because its foreign key references
            // MachinePackSpecs, and SQL Server refuses to drop a table that another table's
            // constraint still references. Dropping a table also drops its indexes and its own
            // foreign keys, so Down needs no separate DropIndex or DropForeignKey calls. All rows
            // in both tables are lost.
            migrationBuilder.DropTable(
                name: "PackSpecConfigurations");

            // Dropping this table removes its cascade link to Machines. The Machines, PackMethods
            // and RealVolumes tables themselves are left untouched.
            migrationBuilder.DropTable(
                name: "MachinePackSpecs");
        }
    }
}
