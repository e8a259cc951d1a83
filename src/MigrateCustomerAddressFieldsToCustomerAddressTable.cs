using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;
using SqlKata;
using SqlKata.Compilers;
using SqlKata.Execution;

#nullable disable

namespace Migrations.SqlServer.Data.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20251002113153_MigrateCustomerAddressFieldsToCustomerAddressTable")]
public partial class MigrateCustomerAddressFieldsToCustomerAddressTable : Migration
{
    /// <summary>
    /// EF Core creates migrations through reflection, so this class needs a public parameterless
    /// constructor to be discovered and run.
    /// </summary>
    public MigrateCustomerAddressFieldsToCustomerAddressTable()
    {
    }

    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Each customer with an AddressLine1 gets one address holding its four fields. The
        // fields stay on Customers as well.
        var customers = new Query("Customers")
            .Select("Id", "AddressLine1", "AddressLine2", "City", "PostCode")
            .WhereNotNull("AddressLine1");
        migrationBuilder.Sql(Compile(new Query("CustomerAddresses").AsInsert(
            new[] { "CustomerId", "AddressLine1", "AddressLine2", "City", "PostCode" },
            customers)));
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Every customer address is deleted, those added since as well; the fields on Customers
        // still hold the ones that Up copied.
        migrationBuilder.Sql(Compile(new Query("CustomerAddresses").AsDelete()));
    }

    // Both queries carry no bindings, so their Sql is the whole statement.
    private static string Compile(Query query) => new SqlServerCompiler().Compile(query).Sql;
}
