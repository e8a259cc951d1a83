using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Shared.Data.DbContexts;


#nullable disable

namespace Migrations.SqlServer.Data.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20250616151716_AddConfirmedDocumentStatus")]
public partial class AddConfirmedDocumentStatus : Migration
{
    /// <summary>
    /// EF Core discovers this migration through the Migration and DbContext attributes, so the
    /// parameterless constructor must remain public.
    /// </summary>
    public AddConfirmedDocumentStatus()
    {
    }
}
