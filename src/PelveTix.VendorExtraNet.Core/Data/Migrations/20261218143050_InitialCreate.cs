/*
 * Creates the module's tables in the PostgreSQL schema Custom: message items with one row per
 * recipient, and message selections with their users and groups. Up makes the schema first. It
 * then creates the two parent tables, then the three child tables whose foreign keys point at
 * them, and last an index on each foreign key column. Down drops the child tables before their
 * parents, so no foreign key is left pointing at a dropped table. Every table carries TenantId,
 * CreatedUtc, ModifiedUtc and a nullable DeletedUtc. The entity classes do not declare these
 * columns themselves, so they come from their common base.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace PelveTix.VendorExtraNet.Core.Data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Must run before any CreateTable, because every table below is placed in this schema;
            // EnsureSchema leaves a schema that already exists in place.
            migrationBuilder.EnsureSchema(
                name: "Custom");

            // This table is the parent of MessageUsers, so it is created before it. Id is an
            // identity column generated by default: PostgreSQL fills it when an insert leaves it
            // out, but still accepts an explicit value. MessageLevel and MessageType are stored as
            // their integer values. The Utc columns are timestamp without time zone, so the
            // database keeps no offset, and which zone a value is in rests on the code that writes
            // it.
            migrationBuilder.CreateTable(
                name: "MessageItems",
                schema: "Custom",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    Topic = table.Column<string>(type: "text", nullable: true),
                    Message = table.Column<string>(type: "text", nullable: true),
                    Sender = table.Column<string>(type: "text", nullable: true),
                    MessageLevel = table.Column<int>(type: "integer", nullable: false),
                    MessageType = table.Column<int>(type: "integer", nullable: false),
                    CreatedBySystem = table.Column<bool>(type: "boolean", nullable: false),
                    UserAnsweredUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    AnonymizedUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    TenantId = table.Column<string>(type: "text", nullable: true),
                    CreatedUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    ModifiedUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    DeletedUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageItems", x => x.Id);
                });

            // Parent of MessageSelectionUsers and MessageSelectionGroups; it has no foreign keys
            // of its own, so it only has to exist before those two.
            migrationBuilder.CreateTable(
                name: "MessageSelections",
                schema: "Custom",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    Name = table.Column<string>(type: "text", nullable: true),
                    Description = table.Column<string>(type: "text", nullable: true),
                    TenantId = table.Column<string>(type: "text", nullable: true),
                    CreatedUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    ModifiedUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    DeletedUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageSelections", x => x.Id);
                });

            // One row per recipient of a message. MessageItemId is not nullable, so a recipient
            // row cannot be stored without the message it belongs to.
            migrationBuilder.CreateTable(
                name: "MessageUsers",
                schema: "Custom",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    MessageItemId = table.Column<int>(type: "integer", nullable: false),
                    UserId = table.Column<string>(type: "text", nullable: true),
                    UserSeenMessageUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    UserAnsweredUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: true),
                    UserAnswerToMessage = table.Column<string>(type: "text", nullable: true),
                    TenantId = table.Column<string>(type: "text", nullable: true),
                    CreatedUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    ModifiedUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    DeletedUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageUsers", x => x.Id);
                    // Cascade means a hard delete of a MessageItems row also deletes its
                    // MessageUsers rows in the database. Setting DeletedUtc is only an update, so
                    // a soft-deleted message keeps its recipient rows.
                    table.ForeignKey(
                        name: "FK_MessageUsers_MessageItems_MessageItemId",
                        column: x => x.MessageItemId,
                        principalSchema: "Custom",
                        principalTable: "MessageItems",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // AuthGroupId is plain text with no foreign key, so the database does not check that
            // the group exists.
            migrationBuilder.CreateTable(
                name: "MessageSelectionGroups",
                schema: "Custom",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    MessageSelectionId = table.Column<int>(type: "integer", nullable: false),
                    AuthGroupId = table.Column<string>(type: "text", nullable: true),
                    TenantId = table.Column<string>(type: "text", nullable: true),
                    CreatedUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    ModifiedUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    DeletedUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageSelectionGroups", x => x.Id);
                    // Removing a selection row removes its group rows along with it.
                    table.ForeignKey(
                        name: "FK_MessageSelectionGroups_MessageSelections_MessageSelectionId",
                        column: x => x.MessageSelectionId,
                        principalSchema: "Custom",
                        principalTable: "MessageSelections",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same shape as MessageSelectionGroups, with AuthUserId as text that the database does
            // not check.
            migrationBuilder.CreateTable(
                name: "MessageSelectionUsers",
                schema: "Custom",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    MessageSelectionId = table.Column<int>(type: "integer", nullable: false),
                    AuthUserId = table.Column<string>(type: "text", nullable: true),
                    TenantId = table.Column<string>(type: "text", nullable: true),
                    CreatedUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    ModifiedUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    DeletedUtc = table.Column<DateTime>(type: "timestamp without time zone", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_MessageSelectionUsers", x => x.Id);
                    // As with the groups, a selection's user rows go with it when the selection
                    // row is deleted.
                    table.ForeignKey(
                        name: "FK_MessageSelectionUsers_MessageSelections_MessageSelectionId",
                        column: x => x.MessageSelectionId,
                        principalSchema: "Custom",
                        principalTable: "MessageSelections",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // PostgreSQL does not index foreign key columns on its own. These three indexes serve
            // loading a selection's groups or users, or a message's recipients, by parent id. They
            // also serve the cascade deletes, which look up child rows by that column.
            migrationBuilder.CreateIndex(
                name: "IX_MessageSelectionGroups_MessageSelectionId",
                schema: "Custom",
                table: "MessageSelectionGroups",
                column: "MessageSelectionId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageSelectionUsers_MessageSelectionId",
                schema: "Custom",
                table: "MessageSelectionUsers",
                column: "MessageSelectionId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageUsers_MessageItemId",
                schema: "Custom",
                table: "MessageUsers",
                column: "MessageItemId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Child tables go first: dropping MessageSelections or MessageItems while a foreign
            // key still points at them would fail.
            migrationBuilder.DropTable(
                name: "MessageSelectionGroups",
                schema: "Custom");

            migrationBuilder.DropTable(
                name: "MessageSelectionUsers",
                schema: "Custom");

            // MessageUsers must be dropped before MessageItems, which it references; its place
            // relative to the two selection child tables does not matter.
            migrationBuilder.DropTable(
                name: "MessageUsers",
                schema: "Custom");

            // Parents are dropped last, once nothing refers to them; the Custom schema itself is
            // left in place.
            migrationBuilder.DropTable(
                name: "MessageSelections",
                schema: "Custom");

            migrationBuilder.DropTable(
                name: "MessageItems",
                schema: "Custom");
        }
    }
}
