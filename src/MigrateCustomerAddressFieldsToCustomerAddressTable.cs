using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Shared.Data.DbContexts;
using SqlKata;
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
}
