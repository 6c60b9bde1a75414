/*
 * Answers message user and group queries from lists held in memory, and no query filters by the
 * tenant id it receives. The parameterless constructor fills Users with 150 generated users, whose
 * names it builds from the three name tables with seeded Random. It then appends the users
 * returned by VendorExtraNetAuthInMemoryTestData. Groups is a fixed table of ten groups, each with
 * a preset member count. No membership is stored: GetUsersListForGroup draws that many users from
 * Users on every call, and GetUserGroups builds on it. Both therefore need Users to be filled
 * first.
 */
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Linq;
using System;
using PelveTix.VendorExtraNet.Core.Definitions;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.ViewModels.Message;

namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.Message
{
    /// <summary>
    /// Elements of Users and Groups are anonymous objects read through dynamic, so a misspelled
    /// property name fails only at run time, not at compile time.
    /// </summary>
    public class InMemoryMessageUserGroupService : IMessageUserGroupService
    {
        /// <summary>
        /// Only the constructor that takes a logger assigns this field.
        /// </summary>
        ILogger<InMemoryMessageUserGroupService> _logger;

        /// <summary>
        /// Each element has UserId and DisplayName. Group member picks index into this list, so its
        /// length bounds which users a group can get.
        /// </summary>
        List<dynamic> Users = new List<dynamic>();

        /// <summary>
        /// CountOfUsers is a preset figure, not a count of Users. GetUsersListForGroup returns
        /// exactly this many entries for a group, and GetGroupsWithUsersIn reports it unchanged.
        /// </summary>
        List<dynamic> Groups = new List<dynamic>
        {
            new { GroupName = "Administratörer", GroupId = "G1", CountOfUsers = 3 },
            new { GroupName = "Anställda", GroupId = "G2", CountOfUsers = 11 },
            new { GroupName = "Odlare", GroupId = "G3", CountOfUsers = 121 },
            new { GroupName = "Kunder", GroupId = "G4", CountOfUsers = 52 },
            new { GroupName = "Chaufförer", GroupId = "G5", CountOfUsers = 75 },
            new { GroupName = "IT", GroupId = "G6", CountOfUsers = 4 },
            new { GroupName = "Marknad", GroupId = "G7", CountOfUsers = 4 },
            new { GroupName = "Trading", GroupId = "G8", CountOfUsers = 9 },
            new { GroupName = "Kvalitet", GroupId = "G9", CountOfUsers = 4 },
            new { GroupName = "Ekonomi", GroupId = "G10", CountOfUsers = 2 }
        };

        /// <summary>
        /// Looked up when the drawn first-name key is odd.
        /// </summary>
        Dictionary<int, string> BoyFirstNames = new Dictionary<int, string>
        {
            { 1, "Lars" },
            { 2, "Mikael" },
            { 3, "Anders" },
            { 4, "Johan" },
            { 5, "Erik" },
            { 6, "Per" },
            { 7, "Karl" },
            { 8, "Peter" },
            { 9, "Thomas" },
            { 10, "Jan" },
            { 11, "Daniel" },
            { 12, "Fredrik" },
            { 13, "Hans" },
            { 14, "Andreas" },
            { 15, "Stefan" },
            { 16, "Mohamed" },
            { 17, "Mats" },
            { 18, "Marcus" },
            { 19, "Mattias" },
            { 20, "Magnus" },
            { 21, "Bengt" },
            { 22, "Jonas" },
            { 23, "Oskar" },
            { 24, "Alex" },
            { 25, "Niklas" },
            { 26, "Martin" },
            { 27, "Bo" },
            { 28, "Nils" },
            { 29, "Patrik" },
            { 30, "Viktor" },
            { 31, "Björn" },
            { 32, "Leif" },
            { 33, "David" },
            { 34, "Sven" },
            { 35, "Henrik" },
            { 36, "Filip" },
            { 37, "Joakim" },
            { 38, "Christer" },
            { 39, "Ulf" },
            { 40, "Emil" },
            { 41, "Simon" },
            { 42, "Krille" },
            { 43, "Anton" },
            { 44, "Gustav" },
            { 45, "Robert" },
            { 46, "Tommy" },
            { 47, "Kjell" },
            { 48, "Christ" },
            { 49, "William" },
            { 50, "Lucas" },
            { 51, "Rickard" },
            { 52, "Håkan" },
            { 53, "Göran" },
            { 54, "Rolf" },
            { 55, "Adam" },
            { 56, "Lennart" },
            { 57, "Jakob" },
            { 58, "Jonathan" },
            { 59, "Robin" },
            { 60, "Sebbe" },
            { 61, "Tobias" },
            { 62, "Stig" },
            { 63, "Elias" },
            { 64, "John" },
            { 65, "Axel" },
            { 66, "Linus" },
            { 67, "Kent" },
            { 68, "Oliver" },
            { 69, "Roger" },
            { 70, "Hugo" },
            { 71, "Isak" },
            { 72, "Claes" },
            { 73, "Jesper" },
            { 74, "Albin" },
            { 75, "Jörgen" },
            { 76, "Rasmus" },
            { 77, "Ludvig" },
            { 78, "Jimmy" },
            { 79, "Max" },
            { 80, "Ali" },
            { 81, "Kenneth" },
            { 82, "Gunnar" },
            { 83, "Joel" },
            { 84, "Dennis" },
            { 85, "Johnny" },
            { 86, "Josef" },
            { 87, "Olof" },
            { 88, "Åke" },
            { 89, "Olle" },
            { 90, "Kurt" },
            { 91, "Liam" },
            { 92, "Pontus" },
            { 93, "Leo" },
            { 94, "Kevin" },
            { 95, "Samuel" },
            { 96, "Torbjörn" },
            { 97, "Felix" },
            { 98, "Edvin" },
            { 99, "Gabriel" },
            { 100, "Arvid" }
        };

        /// <summary>
        /// Looked up when the drawn first-name key is even. Keys 41 and 79 are absent, but both are
        /// odd, so the constructor never asks this table for them.
        /// </summary>
        Dictionary<int, string> GirlFirstNames = new Dictionary<int, string>
        {
            { 1, "Alice" }, { 2, "Olivia" }, { 3, "Astrid" }, { 4, "Maja" }, { 5, "Vera" },
            { 6, "Ebba" }, { 7, "Ella" }, { 8, "Wilma" }, { 9, "Alma" }, { 10, "Lilly" },
            { 11, "Elsa" }, { 12, "Agnes" }, { 13, "Freja" }, { 14, "Saga" }, { 15, "Ellie" },
            { 16, "Clara" }, { 17, "Signe" }, { 18, "Alva" }, { 19, "Alicia" }, { 20, "Selma" },
            { 21, "Ester" }, { 22, "Stella" }, { 23, "Julia" }, { 24, "Ines" }, { 25, "Leah" },
            { 26, "Ellen" }, { 27, "Molly" }, { 28, "Iris" }, { 29, "Sara" }, { 30, "Luna" },
            { 31, "Isabelle" }, { 32, "Isa" }, { 33, "Blinka" }, { 34, "Hedda" }, { 35, "Mila" },
            { 36, "Nellie" }, { 37, "Sofia" }, { 38, "Lova" }, { 39, "Juni" }, { 40, "Elvira" },
            { 42, "Emilia" }, { 43, "Sigrid" }, { 44, "Celine" }, { 45, "Elise" }, { 46, "Edith" },
            { 47, "Emma" }, { 48, "Lykke" }, { 49, "Liv" }, { 50, "Lo" }, { 51, "Thea" },
            { 52, "Meja" }, { 53, "Livia" }, { 54, "Tuva" }, { 55, "Isabella" }, { 56, "Sally" },
            { 57, "Majken" }, { 58, "Maria" }, { 59, "Leia" }, { 60, "Hailey" }, { 61, "Tyra" },
            { 62, "Elin" }, { 63, "Amelia" }, { 64, "Lovisa" }, { 65, "Märta" }, { 66, "Rut" },
            { 67, "Ida" }, { 68, "Ida" }, { 69, "Bianca" }, { 70, "Ingrid" }, { 71, "Ingrid" },
            { 72, "Jasmine" }, { 73, "Stina" }, { 74, "Svea" }, { 75, "Cleo" }, { 76, "Melissa" },
            { 77, "Hilma" }, { 78, "Filippa" }, { 80, "Julie" }, { 81, "Tilde" }, { 82, "Lovis" },
            { 83, "Siri" }, { 84, "Felicia" }, { 85, "Cornelia" }, { 86, "Cornelia" }, { 87, "Cornelia" },
            { 88, "Joline" }, { 89, "Hilda" }, { 90, "Hilda" }, { 91, "Melina" }, { 92, "Melina" },
            { 93, "Bonnie" }, { 94, "Mariam" }, { 95, "Matilda" }, { 96, "Matilda" }, { 97, "Bella" },
            { 98, "Millie" }, { 99, "My" }, { 100, "Amanda" }
        };

        /// <summary>
        /// Keys run 1 to 100, but the constructor draws 1 to 99, so key 100 is never used.
        /// </summary>
        Dictionary<int, string> LastNames = new Dictionary<int, string>
        {
            { 1, "Andersson" }, { 2, "Johansson" }, { 3, "Karlsson" }, { 4, "Nilsson" },
            { 5, "Eriksson" }, { 6, "Larsson" }, { 7, "Olsson" }, { 8, "Persson" },
            { 9, "Svensson" }, { 10, "Gustafsson" }, { 11, "Pettersson" }, { 12, "Jonsson" },
            { 13, "Jansson" }, { 14, "Hansson" }, { 15, "Bengtsson" }, { 16, "Jönsson" },
            { 17, "Lindberg" }, { 18, "Jakobsson" }, { 19, "Magnusson" }, { 20, "Olofsson" },
            { 21, "Lindström" }, { 22, "Lindqvist" }, { 23, "Lindgren" }, { 24, "Axelsson" },
            { 25, "Berg" }, { 26, "Bergström" }, { 27, "Lundberg" }, { 28, "Lundgren" },
            { 29, "Lind" }, { 30, "Lundqvist" }, { 31, "Mattsson" }, { 32, "Berglund" },
            { 33, "Fredriksson" }, { 34, "Sandberg" }, { 35, "Henriksson" }, { 36, "Forsberg" },
            { 37, "Sjöberg" }, { 38, "Wallin" }, { 39, "Engström" }, { 40, "Eklund" },
            { 41, "Danielsson" }, { 42, "Håkansson" }, { 43, "Lundin" }, { 44, "Gunnarsson" },
            { 45, "Björk" }, { 46, "Bergman" }, { 47, "Holm" }, { 48, "Samuelsson" },
            { 49, "Fransson" }, { 50, "Wikström" }, { 51, "Isaksson" }, { 52, "Bergqvist" },
            { 53, "Nyström" }, { 54, "Arvidsson" }, { 55, "Holmberg" }, { 56, "Löfgren" },
            { 57, "Ali" }, { 58, "Söderberg" }, { 59, "Mohamed" }, { 60, "Nyberg" },
            { 61, "Blomqvist" }, { 62, "Claesson" }, { 63, "Mårtensson" }, { 64, "Nordström" },
            { 65, "Lundström" }, { 66, "Eliasson" }, { 67, "Pålsson" }, { 68, "Viklund" },
            { 69, "Björklund" }, { 70, "Berggren" }, { 71, "Sandström" }, { 72, "Lund" },
            { 73, "Nordin" }, { 74, "Ström" }, { 75, "Åberg" }, { 76, "Hermansson" },
            { 77, "Ekström" }, { 78, "Holmgren" }, { 79, "Hedlund" }, { 80, "Falk" },
            { 81, "Sundberg" }, { 82, "Dahlberg" }, { 83, "Hellström" }, { 84, "Sjögren" },
            { 85, "Abrahamsson" }, { 86, "Ek" }, { 87, "Blom" }, { 88, "Martinsson" },
            { 89, "Öberg" }, { 90, "Ahmed" }, { 91, "Andreasson" }, { 92, "Hassan" },
            { 93, "Månsson" }, { 94, "Strömberg" }, { 95, "Åkesson" }, { 96, "Hansen" },
            { 97, "Jonasson" }, { 98, "Norberg" }, { 99, "Åström" }, { 100, "Sundström" }
        };

        /// <summary>
        /// Leaves Users empty. Only the parameterless constructor below generates users.
        /// </summary>
        public InMemoryMessageUserGroupService(ILogger<InMemoryMessageUserGroupService> logger)
        {
            _logger = logger;
            
        }

        public InMemoryMessageUserGroupService()
        {

            // UserIds run from "User0" to "User149".
            for (int i = 0; i < 150; i++)
            {
                // Seeding with the loop index makes the same 150 names come out in the same order
                // on every construction.
                var rnd2 = new Random(i);
                // Random.Next excludes its upper bound, so both keys fall in 1 to 99. The second
                // Next on the same generator gives the last-name key.
                int fornamn = rnd2.Next(1, 100);
                int efternamn = rnd2.Next(1, 100);
                // Parity picks the table. For example, key 4 gives GirlFirstNames[4] "Maja" and
                // key 5 gives BoyFirstNames[5] "Erik", each followed by a space and the last name.
                string fullName = (fornamn % 2 == 0 ? GirlFirstNames[fornamn] : BoyFirstNames[fornamn]) + " " + LastNames[efternamn];
                Users.Add(new
                {
                    UserId = "User"+i,
                    DisplayName =  fullName
                });
            }

            // Only UsersGet is used from this data set. It is built here so its users can join the
            // generated ones.
            var vendorextranetAuthInMemory = new VendorExtraNetAuthInMemoryTestData();
            vendorextranetAuthInMemory.Init(new PelveTix.Base.Core.Definitions.Master.AuthInMemoryAppMasterTestData(
                new PelveTix.Base.Core.Definitions.Master.AppConfigDefinitionsMaster(), _logger, new PelveTix.Shared.Core.Configuration.AuthInMemorySettings()));

            var users = vendorextranetAuthInMemory.UsersGet();
            foreach (var u in users)
            {
                // Only UserId and DisplayName are copied, which keeps these entries the same shape
                // as the generated ones.
                Users.Add(new { UserId = u.UserId, DisplayName = u.DisplayName });
            }
        }


        /// <summary>
        /// Returns every user in Users order. Roles is always a new empty list.
        /// </summary>
        public IList<MessageUserListItem> GetUserList(string tenantId)
        {
            return (from x in Users
                       select new MessageUserListItem { DisplayName = x.DisplayName, UserId = x.UserId, Roles = new List<string>() }).ToList();

        }
        /// <summary>
        /// Flattens membership into (GroupId, UserId) pairs, group by group. With the preset counts
        /// the result always has 3+11+121+52+75+4+4+9+4+2 = 285 pairs.
        /// </summary>
        public List<Tuple<string, string>> GetUserGroups(string tenantId)
        {
            List<MessageGroupsListItem> groups = GetGroupsWithUsersIn(tenantId);

            var groupUserPairs = new List<Tuple<string, string>>();

            foreach (var grp in groups)
            {
                var usersInGroup = GetUsersListForGroup(grp.GroupId, tenantId);
                // A user drawn more than once for a group gives repeated pairs.
                groupUserPairs.AddRange(from x in usersInGroup select new Tuple<string, string>(grp.GroupId, x.UserId));
            }

            return groupUserPairs;
        }

        /// <summary>
        /// Returns (UserId, DisplayName) tuples, one per user, in Users order.
        /// </summary>
        public List<Tuple<string, string>> GetUsers(string tenantId)
        {
            return (from x in Users select new Tuple<string, string>(x.UserId, x.DisplayName)).ToList();
        }

    

        /// <summary>
        /// Lists all ten groups whether or not they have members. Nothing is read from Users.
        /// </summary>
        public List<MessageGroupsListItem> GetGroupsWithUsersIn(string tenantId)
        {
            var groupsList =
                (from x in Groups
                 select new MessageGroupsListItem
                 {
                     // Name comes from GroupName.
                     Name = x.GroupName,
                     CountOfUsers = x.CountOfUsers,
                     GroupId = x.GroupId
                 }).ToList();

            return groupsList;
        }

        /// <summary>
        /// Throws from First when groupId matches no group, because Enumerable.First fails on an
        /// empty sequence.
        /// </summary>
        public List<ViewUsersInGroupViewModel.ListItem> GetUsersListForGroup(string groupId, string tenantId)
        {
            // The cast turns the dynamic CountOfUsers into a plain int for the loop bound.
            int maxCount = (int)Groups.Where(x => x.GroupId == groupId).First().CountOfUsers;
            var lst = new List<ViewUsersInGroupViewModel.ListItem>();

            int i = 0; // 0 since it is 0-based zero index
            while (i < maxCount)
            {
                // The seed restarts at 0 for every group. A smaller group therefore gets the first
                // picks of a larger one: G1's 3 users are the first 3 of G3's 121. Repeated calls
                // for one group return the same users as long as Users is unchanged.
                var rnd = new Random(i);
                // Picks are independent, so the same user can appear more than once in a group.
                // The range depends on Users.Count, so adding users changes every group's members.
                var r = rnd.Next(0, Users.Count);

                var randomUser = Users[r];
                lst.Add(new ViewUsersInGroupViewModel.ListItem { FullName = randomUser.DisplayName, UserId = randomUser.UserId });
                i++;
            }

            return lst;
        }
    }
}
