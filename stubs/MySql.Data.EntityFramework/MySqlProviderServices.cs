// Stand-in for Oracle's MySql.Data.EntityFramework package (the EF6 provider for MySQL), which
// no registry here serves. It holds only what TorvoTro uses: the provider services that
// Web.config registers for "MySql.Data.MySqlClient", a manifest with the store types of
// TorvoTroEF.ssdl, and SQL generation (MySqlSqlGenerator) for the command trees its queries
// produce. Commands are run by MySql.Data itself.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Xml;
using MySql.Data.MySqlClient;

namespace MySql.Data.EntityFramework
{
    /// <summary>
    /// The manifest token is fixed here and the connection is never opened, whereas the real
    /// provider reads the token from the server's version.
    /// </summary>
    public class MySqlProviderServices : DbProviderServices
    {
        public static readonly MySqlProviderServices Instance = new MySqlProviderServices();

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var command = new MySqlCommand(new MySqlSqlGenerator().Generate(commandTree));
            foreach (var parameter in commandTree.Parameters)
            {
                command.Parameters.Add(new MySqlParameter { ParameterName = parameter.Key });
            }
            return CreateCommandDefinition(command);
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return MySqlProviderManifest.Token;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            // The token is ignored here, unlike the real provider, which builds its manifest for
            // the server version the token names.
            return new MySqlProviderManifest();
        }
    }

    public class MySqlProviderManifest : DbXmlEnabledProviderManifest
    {
        public const string Token = "5.7";

        private static readonly Dictionary<PrimitiveTypeKind, string> StoreTypeNames = new Dictionary<PrimitiveTypeKind, string>
        {
            { PrimitiveTypeKind.Int32, "int" }, { PrimitiveTypeKind.Double, "double" },
            { PrimitiveTypeKind.Boolean, "bool" }, { PrimitiveTypeKind.DateTime, "datetime" },
            { PrimitiveTypeKind.Time, "time" }, { PrimitiveTypeKind.String, "text" },
        };

        public MySqlProviderManifest()
            : base(XmlReader.Create(typeof(MySqlProviderManifest).Assembly.GetManifestResourceStream("MySqlProviderManifest.xml")))
        {
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var kind = ((PrimitiveType)storeType.EdmType).PrimitiveTypeKind;
            var edmType = PrimitiveType.GetEdmPrimitiveType(kind);
            return kind == PrimitiveTypeKind.String
                ? TypeUsage.CreateStringTypeUsage(edmType, true, false)
                : TypeUsage.CreateDefaultTypeUsage(edmType);
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            string name;
            if (!StoreTypeNames.TryGetValue(kind, out name))
            {
                throw new NotSupportedException("No MySQL store type for " + kind);
            }
            var storeType = StoreTypeNameToStorePrimitiveType[name];
            return kind == PrimitiveTypeKind.String
                ? TypeUsage.CreateStringTypeUsage(storeType, true, false)
                : TypeUsage.CreateDefaultTypeUsage(storeType);
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Every information type throws here, whereas the real manifest returns its store
            // schema definition and mapping.
            throw new NotSupportedException(informationType);
        }
    }
}
