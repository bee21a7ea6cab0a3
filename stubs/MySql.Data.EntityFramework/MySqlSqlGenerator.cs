// Part of the stand-in for Oracle's MySql.Data.EntityFramework (see MySqlProviderServices.cs):
// turns the EF6 command trees of TorvoTro's queries into MySQL/MariaDB SQL. Queries: scan, filter,
// project, sort, limit, with CASE, IS NULL, comparisons, AND/OR/NOT, casts, constants,
// parameters and the canonical Trim, ToLower, Length and IndexOf (string.Contains); an INSERT
// that returns the new identity; an UPDATE.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;

namespace MySql.Data.EntityFramework
{
    internal class MySqlSqlGenerator
    {
        private class Select
        {
            public string From;
            public string Alias;
            public string Columns;
            public string Where;
            public string OrderBy;
            public string Limit;

            public override string ToString()
            {
                return "SELECT " + (Columns ?? "*") + " FROM " + From + " AS " + Quote(Alias)
                    + (Where == null ? "" : " WHERE " + Where)
                    + (OrderBy == null ? "" : " ORDER BY " + OrderBy)
                    + (Limit == null ? "" : " LIMIT " + Limit);
            }
        }

        private static readonly Dictionary<DbExpressionKind, string> Operators = new Dictionary<DbExpressionKind, string>
        {
            { DbExpressionKind.Equals, " = " }, { DbExpressionKind.NotEquals, " <> " },
            { DbExpressionKind.LessThan, " < " }, { DbExpressionKind.LessThanOrEquals, " <= " },
            { DbExpressionKind.GreaterThan, " > " }, { DbExpressionKind.GreaterThanOrEquals, " >= " },
            { DbExpressionKind.And, " AND " }, { DbExpressionKind.Or, " OR " },
        };

        private static readonly Dictionary<PrimitiveTypeKind, string> CastTypes = new Dictionary<PrimitiveTypeKind, string>
        {
            { PrimitiveTypeKind.Int32, "SIGNED" }, { PrimitiveTypeKind.Double, "DOUBLE" },
            { PrimitiveTypeKind.String, "CHAR" }, { PrimitiveTypeKind.DateTime, "DATETIME" },
            { PrimitiveTypeKind.Time, "TIME" },
        };

        private readonly Dictionary<string, string> aliases = new Dictionary<string, string>();
        private int aliasCount;

        public string Generate(DbCommandTree tree)
        {
            if (tree is DbQueryCommandTree)
            {
                var query = ((DbQueryCommandTree)tree).Query;
                var select = Relation(query);
                select.Alias = select.Alias ?? NewAlias();
                if (select.Columns == null)
                {
                    var row = (StructuralType)((CollectionType)query.ResultType.EdmType).TypeUsage.EdmType;
                    select.Columns = string.Join(", ", row.Members.Select(m => Quote(select.Alias) + "." + Quote(m.Name)));
                }
                return select.ToString();
            }
            if (tree is DbInsertCommandTree)
            {
                var insert = (DbInsertCommandTree)tree;
                var table = Target(insert.Target);
                var clauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                var sql = "INSERT INTO " + table + " (" + string.Join(", ", clauses.Select(c => Quote(((DbPropertyExpression)c.Property).Property.Name)))
                    + ") VALUES (" + string.Join(", ", clauses.Select(c => Expr(c.Value))) + ")";
                if (insert.Returning != null)
                {
                    var keys = ((DbScanExpression)insert.Target.Expression).Target.ElementType.KeyMembers;
                    sql += "; SELECT " + Columns(insert.Returning) + " FROM " + table + " WHERE "
                        + string.Join(" AND ", keys.Select(k => table + "." + Quote(k.Name) + " = LAST_INSERT_ID()"));
                }
                return sql;
            }
            if (tree is DbUpdateCommandTree)
            {
                var update = (DbUpdateCommandTree)tree;
                var table = Target(update.Target);
                return "UPDATE " + table + " SET "
                    + string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(c => Expr(c.Property) + " = " + Expr(c.Value)))
                    + " WHERE " + Expr(update.Predicate);
            }
            // Delete and function command trees throw here, while the real provider also generates
            // DELETE statements.
            throw new NotSupportedException(tree.GetType().Name);
        }

        private string Target(DbExpressionBinding target)
        {
            var table = TableName(((DbScanExpression)target.Expression).Target);
            aliases[target.VariableName] = table;
            return Quote(table);
        }

        private static string TableName(EntitySetBase set)
        {
            return set.Table ?? set.Name;
        }

        private string NewAlias()
        {
            return "T" + aliasCount++;
        }

        // A relational expression as one SELECT, merged into its input's SELECT where the
        // result stays the same, else over it as a derived table.
        private Select Relation(DbExpression e)
        {
            if (e is DbScanExpression)
            {
                return new Select { From = Quote(TableName(((DbScanExpression)e).Target)) };
            }
            if (e is DbFilterExpression)
            {
                var filter = (DbFilterExpression)e;
                var select = Input(filter.Input, s => s.Columns == null && s.Limit == null);
                var predicate = Expr(filter.Predicate);
                select.Where = select.Where == null ? predicate : "(" + select.Where + ") AND " + predicate;
                return select;
            }
            if (e is DbProjectExpression)
            {
                var project = (DbProjectExpression)e;
                var select = Input(project.Input, s => s.Columns == null);
                select.Columns = Columns(project.Projection);
                return select;
            }
            if (e is DbSortExpression)
            {
                var sort = (DbSortExpression)e;
                var select = Input(sort.Input, s => s.Columns == null && s.Limit == null);
                select.OrderBy = string.Join(", ", sort.SortOrder.Select(k => Expr(k.Expression) + (k.Ascending ? " ASC" : " DESC")));
                return select;
            }
            if (e is DbLimitExpression)
            {
                var limit = (DbLimitExpression)e;
                var select = Relation(limit.Argument);
                if (select.Alias == null)
                {
                    select.Alias = NewAlias();
                }
                else if (select.Limit != null)
                {
                    select = new Select { From = "(" + select + ")", Alias = NewAlias() };
                }
                select.Limit = Expr(limit.Limit);
                return select;
            }
            // Joins, grouping, apply, distinct, skip and set operations throw
            // NotSupportedException here, while the real provider translates them into MySQL.
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }

        private Select Input(DbExpressionBinding binding, Func<Select, bool> canMerge)
        {
            var select = Relation(binding.Expression);
            if (select.Alias != null && !canMerge(select))
            {
                select = new Select { From = "(" + select + ")" };
            }
            select.Alias = select.Alias ?? NewAlias();
            aliases[binding.VariableName] = select.Alias;
            return select;
        }

        private string Columns(DbExpression projection)
        {
            var row = projection as DbNewInstanceExpression;
            if (row == null)
            {
                throw new NotSupportedException(projection.ExpressionKind.ToString());
            }
            var members = ((StructuralType)row.ResultType.EdmType).Members;
            return string.Join(", ", row.Arguments.Select((a, i) => Expr(a) + " AS " + Quote(members[i].Name)));
        }

        private string Expr(DbExpression e)
        {
            string op;
            if (Operators.TryGetValue(e.ExpressionKind, out op))
            {
                return "(" + Expr(((DbBinaryExpression)e).Left) + op + Expr(((DbBinaryExpression)e).Right) + ")";
            }
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Constant:
                    return Literal(((DbConstantExpression)e).Value);
                case DbExpressionKind.Null:
                    return "NULL";
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Property:
                    var property = (DbPropertyExpression)e;
                    return Quote(aliases[((DbVariableReferenceExpression)property.Instance).VariableName]) + "." + Quote(property.Property.Name);
                case DbExpressionKind.Not:
                    return "(NOT " + Expr(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.IsNull:
                    return "(" + Expr(((DbIsNullExpression)e).Argument) + " IS NULL)";
                case DbExpressionKind.Case:
                    var when = (DbCaseExpression)e;
                    return "(CASE" + string.Concat(when.When.Select((w, i) => " WHEN " + Expr(w) + " THEN " + Expr(when.Then[i])))
                        + " ELSE " + Expr(when.Else) + " END)";
                case DbExpressionKind.Cast:
                    return Cast((DbCastExpression)e);
                case DbExpressionKind.Function:
                    return Function((DbFunctionExpression)e);
            }
            // Arithmetic, LIKE, IN and any other kind outside this switch and the operator table
            // throw here, whereas the real provider translates them.
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }

        private string Cast(DbCastExpression e)
        {
            var to = ((PrimitiveType)e.ResultType.EdmType).PrimitiveTypeKind;
            if (to == ((PrimitiveType)e.Argument.ResultType.EdmType).PrimitiveTypeKind)
            {
                return Expr(e.Argument);
            }
            return "CAST(" + Expr(e.Argument) + " AS " + CastTypes[to] + ")";
        }

        private string Function(DbFunctionExpression e)
        {
            var args = e.Arguments.Select(Expr).ToList();
            switch (e.Function.NamespaceName + "." + e.Function.Name)
            {
                case "Edm.Trim":
                    return "TRIM(" + args[0] + ")";
                case "Edm.ToLower":
                    return "LOWER(" + args[0] + ")";
                case "Edm.Length":
                    return "CHAR_LENGTH(" + args[0] + ")";
                case "Edm.IndexOf":
                    return "LOCATE(" + args[0] + ", " + args[1] + ")";
            }
            // Only four canonical functions are mapped; others such as Substring, ToUpper, Concat
            // or the date parts throw here, while the real provider maps them to MySQL functions.
            throw new NotSupportedException(e.Function.FullName);
        }

        private static string Literal(object value)
        {
            if (value is bool)
            {
                return (bool)value ? "TRUE" : "FALSE";
            }
            if (value is string)
            {
                return "'" + ((string)value).Replace("\\", "\\\\").Replace("'", "''") + "'";
            }
            if (value is DateTime)
            {
                return "CAST('" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "' AS DATETIME)";
            }
            if (value is TimeSpan)
            {
                var time = (TimeSpan)value;
                return "CAST('" + ((int)time.TotalHours).ToString("00", CultureInfo.InvariantCulture) + time.ToString("\\:mm\\:ss", CultureInfo.InvariantCulture) + "' AS TIME)";
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static string Quote(string name)
        {
            return "`" + name + "`";
        }
    }
}
