/*
 * Checks the T-SQL that EF Core writes for each of the program's migrations, without touching a
 * database. The Ids array gives the migrations in order. Scripts looks up one migration by name,
 * takes the entry before it as its starting point, and asks Script for a forward and a revert
 * script. Each test then looks for exact pieces of SQL in those scripts, and some compare
 * positions to check the order of statements. Ids is the only shared state, and every Script call
 * creates and disposes its own context.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Migrations.SqlServer.Data;
using Xunit;

namespace Migrations.SqlServer.Tests;

/// <summary>
/// Writes the T-SQL of the migrations as the EF Core tools do: the context comes from
/// AppDbContextFactory and its IMigrator generates the script. No database is used.
/// </summary>
public class MigrationScriptTests
{
    /// <summary>
    /// The order here must be the context's own order, which the first test checks. Scripts relies
    /// on that order to pick each migration's predecessor.
    /// </summary>
    private static readonly string[] Ids =
    [
        "20250421140902_AddReceivesEggsToLocation",
        "20250424151025_AddPackSpecTables",
        "20250429134305_AddPackagingMaterialAllocationTable",
        "20250603141220_AddPackSpecLevel",
        "20250603141721_MigratePackSpecsToPackSpecLevel",
        "20250616151716_AddConfirmedDocumentStatus",
        "20250722143109_RenameOperationTypeToOperationTypeCodeInDocumentType",
        "20250801110920_BackfillDocumentStatusChanges",
        "20250910094527_UpdateProductsStockTrackingType",
        "20251002113153_MigrateCustomerAddressFieldsToCustomerAddressTable",
        "20251006154149_BackfillEggGraderVirtualLocations",
    ];

    /// <summary>
    /// When to is later than from, the script moves the database forward. When to is earlier, the
    /// script runs the Down methods in reverse.
    /// </summary>
    private static string Script(string from, string to)
    {
        using var context = new AppDbContextFactory().CreateDbContext([]);
        return context.GetService<IMigrator>().GenerateScript(from, to);
    }

    // The migration's forward script from the one before it, and its revert script back to it.
    private static (string Forward, string Revert) Scripts(string name)
    {
        // The leading underscore and the ordinal suffix match require the name to be the whole
        // part after the timestamp. For example, "AddPackSpecLevel" matches only its own entry and
        // not "…_MigratePackSpecsToPackSpecLevel". An unknown name gives -1, and Ids[index - 1]
        // then throws.
        var index = Array.FindIndex(Ids, id => id.EndsWith("_" + name, StringComparison.Ordinal));
        // The first entry has no predecessor, so its script starts from the empty database.
        var before = index == 0 ? Migration.InitialDatabase : Ids[index - 1];
        return (Script(before, Ids[index]), Script(Ids[index], before));
    }

    [Fact]
    public void ContextListsTheElevenMigrationsInIdOrder()
    {
        using var context = new AppDbContextFactory().CreateDbContext([]);
        // Assert.Equal compares the two sequences item by item. A migration that is added, missing
        // or out of order fails this test.
        Assert.Equal(Ids, context.Database.GetMigrations());
    }

    [Fact]
    public void WholeChainRevertsToTheEmptyDatabase()
    {
        // Ids[^1] is the last migration. Reverting from it back to the empty database should
        // delete every migration's history row, and the Assert.All below checks for each of those
        // deletes.
        var revert = Script(Ids[^1], Migration.InitialDatabase);
        Assert.All(Ids, id => Assert.Contains($"WHERE [MigrationId] = N'{id}';", revert));
    }

    [Fact]
    public void AddPackSpecTablesCreatesBothTablesWithTheirKeys()
    {
        var (forward, revert) = Scripts("AddPackSpecTables");
        Assert.Contains("CREATE TABLE [MachinePackSpecs] (", forward);
        Assert.Contains("CREATE TABLE [PackSpecConfigurations] (", forward);
        Assert.Contains("FOREIGN KEY ([MachineId]) REFERENCES [Machines] ([Id]) ON DELETE CASCADE", forward);
        Assert.Contains("FOREIGN KEY ([PackMethodId]) REFERENCES [PackMethods] ([Id]) ON DELETE CASCADE", forward);
        Assert.Contains("FOREIGN KEY ([MachinePackSpecId]) REFERENCES [MachinePackSpecs] ([Id]),", forward);
        for (var slot = 1; slot <= 11; slot++)
        {
            // The format "00" pads the slot to two digits, so slot 1 gives RV01Id and slot 11
            // gives RV11Id.
            Assert.Contains($"FOREIGN KEY ([RV{slot:00}Id]) REFERENCES [RealVolumes] ([Id])", forward);
        }

        // None of the RealVolumes keys may carry an ON DELETE clause.
        Assert.DoesNotContain("[RealVolumes] ([Id]) ON DELETE", forward);

        // InRange passes only if the PackSpecConfigurations drop is found (index 0 or more) and
        // comes before the MachinePackSpecs drop. If the MachinePackSpecs drop is missing, the
        // upper bound is -1 and the check fails.
        Assert.InRange(
            revert.IndexOf("DROP TABLE [PackSpecConfigurations];", StringComparison.Ordinal),
            0,
            revert.IndexOf("DROP TABLE [MachinePackSpecs];", StringComparison.Ordinal));
    }

    [Fact]
    public void AddPackagingMaterialAllocationTableCreatesAndDropsTheTable()
    {
        var (forward, revert) = Scripts("AddPackagingMaterialAllocationTable");
        Assert.Contains("CREATE TABLE [packaging_material_allocation] (", forward);
        Assert.Contains("FOREIGN KEY ([created_by]) REFERENCES [users] ([user_id]) ON DELETE CASCADE", forward);
        // Both keys point at users, but only created_by cascades.
        Assert.Contains("FOREIGN KEY ([last_updated_by]) REFERENCES [users] ([user_id]) ON DELETE NO ACTION", forward);
        Assert.Contains("DROP TABLE [packaging_material_allocation];", revert);
    }

    [Fact]
    public void AddReceivesEggsToLocationAddsAndDropsTheColumn()
    {
        var (forward, revert) = Scripts("AddReceivesEggsToLocation");
        Assert.Contains("ALTER TABLE [Locations] ADD [ReceivesEggs] bit NOT NULL DEFAULT CAST(0 AS bit);", forward);
        Assert.Contains("ALTER TABLE [Locations] DROP COLUMN [ReceivesEggs];", revert);
    }

    [Fact]
    public void AddPackSpecLevelCreatesTheTableWithItsKeys()
    {
        var (forward, revert) = Scripts("AddPackSpecLevel");
        Assert.Contains("CREATE TABLE [PackSpecLevels] (", forward);
        Assert.Contains(
            "FOREIGN KEY ([PackSpecConfigurationId]) REFERENCES [PackSpecConfigurations] ([Id]) ON DELETE CASCADE", forward);
        Assert.Contains("FOREIGN KEY ([RealVolumeId]) REFERENCES [RealVolumes] ([Id])", forward);
        Assert.DoesNotContain("[RealVolumes] ([Id]) ON DELETE", forward);
        Assert.Contains("CREATE INDEX [IX_PackSpecLevels_PackSpecConfigurationId]", forward);
        Assert.Contains("CREATE INDEX [IX_PackSpecLevels_RealVolumeId]", forward);
        Assert.Contains("DROP TABLE [PackSpecLevels];", revert);
    }

    [Fact]
    public void AddConfirmedDocumentStatusInsertsAndDeletesTheStatus()
    {
        var (forward, revert) = Scripts("AddConfirmedDocumentStatus");
        // The script breaks the line before VALUES, so the expected text puts Environment.NewLine
        // there.
        Assert.Contains($"INSERT INTO [DocumentStatuses] ([Name]){Environment.NewLine}VALUES (N'Confirmed');", forward);
        Assert.Contains($"DELETE FROM [DocumentStatuses]{Environment.NewLine}WHERE [Name] = N'Confirmed';", revert);
    }

    [Fact]
    public void RenameOperationTypeRenamesTheColumnBothWays()
    {
        var (forward, revert) = Scripts("RenameOperationTypeToOperationTypeCodeInDocumentType");
        Assert.Contains("EXEC sp_rename N'[DocumentTypes].[OperationType]', N'OperationTypeCode', 'COLUMN';", forward);
        Assert.Contains("EXEC sp_rename N'[DocumentTypes].[OperationTypeCode]', N'OperationType', 'COLUMN';", revert);
    }

    [Fact]
    public void UpdateProductsStockTrackingTypeFillsNullsBeforeMakingTheColumnRequired()
    {
        var (forward, revert) = Scripts("UpdateProductsStockTrackingType");
        // The NULLs must be set to 0 before the column becomes NOT NULL, because SQL Server
        // refuses that change while NULLs remain. InRange checks that the UPDATE is found and that
        // it comes before the ALTER.
        var update = forward.IndexOf(
            "UPDATE [Products] SET [StockTrackingType] = 0 WHERE [StockTrackingType] IS NULL;", StringComparison.Ordinal);
        Assert.InRange(
            update, 0, forward.IndexOf("ALTER TABLE [Products] ALTER COLUMN [StockTrackingType] int NOT NULL;", StringComparison.Ordinal));
        Assert.Contains("ALTER TABLE [Products] ALTER COLUMN [StockTrackingType] int NULL;", revert);
    }

    [Fact]
    public void MigratePackSpecsToPackSpecLevelCopiesEveryFilledSlot()
    {
        var (forward, revert) = Scripts("MigratePackSpecsToPackSpecLevel");
        Assert.Contains("INSERT INTO [PackSpecLevels] ([PackSpecConfigurationId], [Level], [RealVolumeId])", forward);
        Assert.Contains("FROM [PackSpecConfigurations] AS [c]", forward);
        for (var slot = 1; slot <= 11; slot++)
        {
            // For example, slot 3 expects "(3, [c].[RV03Id])", which pairs the level number with
            // that slot's column.
            Assert.Contains($"({slot}, [c].[RV{slot:00}Id])", forward);
        }

        // Empty slots are filtered out, so only filled slots become levels.
        Assert.Contains("WHERE [s].[RealVolumeId] IS NOT NULL;", forward);
        Assert.Contains("DELETE FROM [PackSpecLevels];", revert);
    }

    [Fact]
    public void BackfillDocumentStatusChangesLeavesItsRowsOnRevert()
    {
        var (forward, revert) = Scripts("BackfillDocumentStatusChanges");
        Assert.Contains("INSERT INTO [DocumentStatusChanges] ([DocumentId], [DocumentStatusId], [ChangedAt])", forward);
        Assert.Contains("SELECT [d].[Id], [d].[DocumentStatusId], [d].[CreatedAt]", forward);
        Assert.Contains("WHERE [c].[DocumentId] = [d].[Id]", forward);
        // The revert still removes this migration's history row, but it runs no statement on
        // DocumentStatusChanges. The backfilled rows therefore stay.
        Assert.Contains("N'20250801110920_BackfillDocumentStatusChanges'", revert);
        Assert.DoesNotContain("[DocumentStatusChanges]", revert);
    }

    [Fact]
    public void MigrateCustomerAddressFieldsCopiesTheCustomersWithAnAddress()
    {
        var (forward, revert) = Scripts("MigrateCustomerAddressFieldsToCustomerAddressTable");
        // Only customers whose AddressLine1 is set get a CustomerAddresses row.
        Assert.Contains(
            "INSERT INTO [CustomerAddresses] ([CustomerId], [AddressLine1], [AddressLine2], [City], [PostCode]) "
            + "SELECT [Id], [AddressLine1], [AddressLine2], [City], [PostCode] FROM [Customers] WHERE [AddressLine1] IS NOT NULL",
            forward);
        Assert.Contains("DELETE FROM [CustomerAddresses]", revert);
    }

    [Fact]
    public void BackfillEggGraderVirtualLocationsAddsALocationPerGraderWithout()
    {
        var (forward, revert) = Scripts("BackfillEggGraderVirtualLocations");
        Assert.Contains("INSERT INTO [Locations] ([Name], [EggGraderId], [IsVirtual], [ReceivesEggs])", forward);
        Assert.Contains("SELECT [g].[Name], [g].[Id], CAST(1 AS bit), CAST(1 AS bit)", forward);
        // This test checks that the forward script matches each grader's locations by EggGraderId.
        Assert.Contains("WHERE [l].[EggGraderId] = [g].[Id]", forward);
        // The revert removes every virtual location that has a grader.
        Assert.Contains("DELETE FROM [Locations] WHERE [IsVirtual] = CAST(1 AS bit) AND [EggGraderId] IS NOT NULL;", revert);
    }
}
