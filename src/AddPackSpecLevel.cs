using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations.SqlServer.Data.Migrations
{
    /// <inheritdoc />
    public partial class AddPackSpecLevel
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each row stands for one RV slot of a configuration, Level being the slot's number
            // from 1 to 11. The RV columns of PackSpecConfigurations stay as they are.
            migrationBuilder.CreateTable(
                name: "PackSpecLevels",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    PackSpecConfigurationId = table.Column<int>(type: "int", nullable: false),
                    Level = table.Column<int>(type: "int", nullable: false),
                    RealVolumeId = table.Column<int>(type: "int", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PackSpecLevels", x => x.Id);
                    // Deleting a configuration deletes its levels with it.
                    table.ForeignKey(
                        name: "FK_PackSpecLevels_PackSpecConfigurations_PackSpecConfigurationId",
                        column: x => x.PackSpecConfigurationId,
                        principalTable: "PackSpecConfigurations",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // No action, as for the RV slots: a RealVolume cannot be deleted while any
                    // level still references it.
                    table.ForeignKey(
                        name: "FK_PackSpecLevels_RealVolumes_RealVolumeId",
                        column: x => x.RealVolumeId,
                        principalTable: "RealVolumes",
                        principalColumn: "Id");
                });

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecLevels_PackSpecConfigurationId",
                table: "PackSpecLevels",
                column: "PackSpecConfigurationId");

            migrationBuilder.CreateIndex(
                name: "IX_PackSpecLevels_RealVolumeId",
                table: "PackSpecLevels",
                column: "RealVolumeId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table loses every level; the RV columns still hold the slots that
            // were copied from them.
            migrationBuilder.DropTable(
                name: "PackSpecLevels");
        }
    }
}
