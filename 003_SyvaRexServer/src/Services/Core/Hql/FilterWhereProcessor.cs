/*
 * Turns one property's search-filter values into an HQL condition, then binds those values on the
 * query. This takes two calls that must agree on parameter names. ProcessProperties writes the
 * fragment against DtoHqlStatement.EntityAlias, with parameters named "prm" + propertyName, or
 * "prm" + index + propertyName for several enum values. ProcessQuery is then called on the created
 * IQuery with the same FilterItem and property name; it sets those parameters, plus "prmFrom" and
 * "prmTo" + propertyName for dates. A "(Blanks)" or "(NonBlanks)" marker as the first value yields
 * an IS NULL or IS NOT NULL test that needs no binding. Both methods dispatch on
 * FilterItem.PropertyType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using SyvaRex.Server.Common.Attributes;
using SyvaRex.Server.Data;
using SyvaRex.Server.Data.Core.Components;
using SyvaRex.Server.Data.Core.Entity;
using SyvaRex.Server.Data.Core.SearchFilter;
using SyvaRex.Server.Data.Core.Utils;
using SyvaRex.Server.Data.SystemData.Exceptions;
using SyvaRex.Server.Services.Core.Dao;
using SyvaRex.Server.Services.SystemRemote;
using SyvaRex.Server.WCFServices.SessionBehavior;
using NHibernate;
using NHibernate.Type;
using SessionContext = SyvaRex.Server.Services.SystemRemote.SessionContext;

namespace SyvaRex.Server.Services.Core.Hql
{
    public class FilterWhereProcessor
    {
        #region Public Methods

        /// <summary>
        /// Returns null when the property type has no branch here, or when the matched branch finds
        /// nothing to filter on: no values, an empty string, a null or empty number, or no date
        /// parts. An enum or entity filter whose only value is null returns an empty builder
        /// instead, because appending a null string adds nothing.
        /// </summary>
        public static StringBuilder ProcessProperties(string propertyName, FilterItem filterItem)
        {
            var hqlBuilder = new StringBuilder();
            Type type = filterItem.PropertyType;
            IList values=filterItem.Values;
            if (type.IsEnum)
            {
                if (values.Count > 0)
                {  
                    string enumHql = null;
                    if ("(Blanks)".Equals(values[0]))
                    {
                        enumHql = DtoHqlStatement.EntityAlias + "." + propertyName + " IS NULL";
                    }
                    else if ("(NonBlanks)".Equals(values[0]))
                    {
                        enumHql = DtoHqlStatement.EntityAlias + "." + propertyName + " IS NOT NULL";
                    }
                    else if (values.Count > 1)
                    {
                        // For property Status with three values this builds (A.Status =
                        // :prm0Status OR A.Status = :prm1Status OR A.Status = :prm2Status), where
                        // A is the entity alias; ProcessQuery counts its index the same way when
                        // binding.
                        enumHql = "(";
                        for (int i = 0; i < values.Count; i++)
                        {
                            if (i.Equals(0))
                            {
                                enumHql += DtoHqlStatement.EntityAlias + "." + propertyName + " = :prm" + i + propertyName;
                            }
                            else
                            {
                                enumHql += " OR " + DtoHqlStatement.EntityAlias + "." + propertyName + " = :prm" + i + propertyName;
                            }
                        }
                        enumHql += ")";
                    }
                    else
                    {
                        if (values[0] != null)
                        {
                            // A single non-null enum value compares against :prmStatus, with no
                            // index in the name.
                            enumHql = DtoHqlStatement.EntityAlias + "." + propertyName + " = :prm" + propertyName;
                        }
                    }
                    
                    hqlBuilder.Append(enumHql);
                    return hqlBuilder;
                }
            }
           else if (type.Equals(typeof (string)))
            {
                //note that for a null value and for an empty string, nothing should be handled as a filter!
                if (values.Count > 0 && !string.IsNullOrEmpty((string) values[0]))
                {
                    // The request context, when there is one, decides the database kind; otherwise
                    // the static RequestCallContext does.
                    var requestContext  = SessionContext.RequestContext.GetInstance();

                    var isSqlServer = requestContext == null
                                          ? RequestCallContext.IsSqlServer()
                                          : requestContext.IsSqlServer();

                    string enumHql;
                    if (isSqlServer)
                    { //workaround so that sql server would not complain about type mismatch
                      //defaulting to char data type when using a like statement with substring - see http://stackoverflow.com/questions/8839655/substring-function-data-type-is-for-char-text-ntext-and-image-type
                        var like = GetToLowerHql(propertyName);
                        // GetToLowerHql ends in ":prm", so appending the property name gives the
                        // same parameter name as the other branch, e.g.
                        // lower(SUBSTRING(A.Name,1,DATALENGTH(A.Name))) LIKE :prmName.
                        enumHql = like + propertyName;
                    }
                    else
                    {
                        // Neither branch adds wildcards; any % comes from ProcessQuery turning *
                        // into %.
                        enumHql = "lower(" + DtoHqlStatement.EntityAlias + "." + propertyName + ") LIKE :prm" + propertyName;
                    }

                    hqlBuilder.Append(enumHql);
                    return hqlBuilder;
                }
            }
            else if (type.Equals(typeof (int)) || type.Equals(typeof (int?)) ||
                     type.Equals(typeof (short?)) || type.Equals(typeof (short)) ||
                     type.Equals(typeof (long)) || type.Equals(typeof (long?)) ||
                     type.Equals(typeof (long)) ||
                     type.Equals(typeof (double)) || type.Equals(typeof (double?)) ||
                     type.Equals(typeof (decimal)) || type.Equals(typeof (decimal?)) ||
                     type.Equals(typeof (float)) || type.Equals(typeof(float?)) ||
                     type.Equals(typeof (byte) ) || type.Equals(typeof (byte?)) ||
                     type.Equals(typeof (bool)))
            {
                //note that for a null value and for an empty string, nothing should be handled as a filter!
                if (values.Count > 0 && values[0]!=null && !values[0].Equals(string.Empty))
                {
                    // Numbers and bool become plain equality. A value equal to string.Empty counts
                    // as no filter, just like null.
                    string enumHql = DtoHqlStatement.EntityAlias + "." + propertyName + " = :prm" + propertyName;
                    hqlBuilder.Append(enumHql);
                    return hqlBuilder;
                }
            }
            else if (typeof(IGenericBaseEntity).IsAssignableFrom(type))
            {
                if (values.Count > 0)
                {
                    string enumHql = null;
                    if ("(Blanks)".Equals(values[0]))
                    {
                        enumHql = DtoHqlStatement.EntityAlias + "." + propertyName + ".Id IS NULL";
                    }
                    else if ("(NonBlanks)".Equals(values[0]))
                    {
                        enumHql = DtoHqlStatement.EntityAlias + "." + propertyName + ".Id IS NOT NULL";
                    }
                    else if (values.Count > 1)
                    {
                        // Several entities share one list parameter compared with the association
                        // itself, while a single entity value is compared with the association's
                        // Id.
                        enumHql = DtoHqlStatement.EntityAlias + "." + propertyName + " in (:prm" + propertyName + ")";
                    }
                    else if(values[0]!=null)
                    {
                        enumHql = DtoHqlStatement.EntityAlias + "." + propertyName + ".Id = :prm" + propertyName;
                    }
                    hqlBuilder.Append(enumHql);
                    return hqlBuilder;
                }
            }
            else if (type.Equals(typeof(DateTime)))
            {
                // DateIntervalUtils supplies the condition strings. GetAddPart wraps them in
                // parentheses and returns null when there are none, so a date filter without a
                // usable bound makes this method return null.
                IList<string> result = DateIntervalUtils.GetDateTimeParts(propertyName, values);
                hqlBuilder = GetAddPart(result, hqlBuilder);
                return hqlBuilder;
            }
            else if (type.Equals(typeof (DateTime?)))
            {
                         IList<string> result = DateIntervalUtils.GetNullableDateTimeParts(propertyName, values);

                hqlBuilder = GetAddPart(result, hqlBuilder);
                return hqlBuilder;
            }
            else if(type.Equals(typeof(DateInterval)))
            {
                    // A DateInterval-typed property gets an empty, non-null builder, and
                    // ProcessQuery binds nothing for it.
                    return hqlBuilder;
              
            }

            return null;
        }

        public static string GetToLowerHql(string propertyName)
        {
           // The SQL Server form of the case-insensitive LIKE, with the parameter name left open
           // at ":prm" for the caller to complete. SUBSTRING from position 1 over DATALENGTH
           // covers the whole stored value.
           return "lower(SUBSTRING(" + DtoHqlStatement.EntityAlias + "." + propertyName + ",1,DATALENGTH(" + DtoHqlStatement.EntityAlias + "." + propertyName + "))) LIKE :prm";
        }

        /// <summary>
        /// Each branch unboxes values[0] with a direct cast, so the boxed value must be exactly the
        /// branch's type; a boxed int for a long property throws InvalidCastException. Cases that
        /// produce no parameter in the clause, such as blanks markers or empty strings, bind
        /// nothing here.
        /// </summary>
        public static void ProcessQuery(IQuery query, FilterItem value, string propertyName)
        {
       
        Type type = value.PropertyType;
        IList values = value.Values;
            if (type.IsEnum)
            {
                if (values.Count > 1 && !"(Blanks)".Equals(values[0]) && !"(NonBlanks)".Equals(values[0]))
                {
                    int i = 0;
                    // Each value must be an EnumObject. Its Id is used as is, or parsed by member
                    // name into the enum when it is a string. It is bound with the NHibernate
                    // IType named by the enum's RootEntityTypeAttribute. That attribute's Value
                    // must be a Type with a parameterless constructor; one instance is created and
                    // shared by all values.
                    var attribute = (RootEntityTypeAttribute)Attribute.GetCustomAttribute(type, typeof(RootEntityTypeAttribute));
                    if (attribute == null)
                    {
                        throw new ServerApplicationException("Enumeration of string type should have a RootEntityTypeAttribute declared. " +
                            "Please add an appropriate RootEntityTypeAttribute with EnumStringType as parameter.");
                    }


                    var hibernateType = (IType)Activator.CreateInstance((Type)attribute.Value, null);
                    foreach (EnumObject enumObject in values)
                    {

                        object result = enumObject.Id;
                        if (result.GetType().Equals(typeof(string)))
                        {
                            result = Enum.Parse(type, result.ToString());
                        }
                        // i starts at 0 and follows list order, matching :prm0X, :prm1X and so on
                        // in the OR chain.
                        query.SetParameter("prm" + i + propertyName, result, hibernateType);
                       i++;
                    }
                }
                else if (values.Count == 1 && values[0] != null && !"(Blanks)".Equals(values[0]) && !"(NonBlanks)".Equals(values[0]))
                {
                    // Same conversion as the multi-value case, for one value bound as :prmX.
                    var enumObject = (EnumObject) values[0];

                    object result = enumObject.Id;
                    if (result.GetType().Equals(typeof(string)))
                    {
                        result = Enum.Parse(type, result.ToString());
                    }
                    var attribute = (RootEntityTypeAttribute)Attribute.GetCustomAttribute(type, typeof(RootEntityTypeAttribute));
                    if (attribute == null)
                    {
                        throw new ServerApplicationException("Enumeration of string type should have a RootEntityTypeAttribute declared. " +
                            "Please add an appropriate RootEntityTypeAttribute with class that extends EnumStringType and has parameterless " +
                            "constructor as parameter.");
                    }

                    var hibernateType = (IType)Activator.CreateInstance((Type)attribute.Value, null);
                    query.SetParameter("prm"  + propertyName, result, hibernateType);
                    return;
                }
            }
            else if (type.Equals(typeof(string)))
            {
                if (values.Count > 0 && !string.IsNullOrEmpty((string)values[0]))
                {
                    // Lower-cased to match lower() in the clause, with * as the user's wildcard:
                    // "Smi*th" becomes "smi%th". Without a *, the LIKE is an exact,
                    // case-insensitive match.
                    query.SetString("prm" + propertyName, ((string)values[0]).ToLower().Replace("*", "%"));
                    return;
                }
            }
            else if (type.Equals(typeof(int)) || type.Equals(typeof(int?)))
            {

                if (values.Count > 0 && values[0] != null)
                {
                    query.SetInt32("prm" + propertyName, (int)values[0]);
                    return;
                }
            }
            else if (type.Equals(typeof(byte)) || type.Equals(typeof(byte?)))
            {

                if (values.Count > 0 && values[0] != null)
                {
                    query.SetByte("prm" + propertyName, (byte)values[0]);
                    return;
                }
            }
            else if ( type.Equals(typeof(short?))
                        || type.Equals(typeof(short)) )
            {

                if (values.Count > 0 && values[0] != null)
                {
                    query.SetInt16("prm" + propertyName, (short)values[0]);
                    return;
                }
            }
            else if (type.Equals(typeof(long))
                       || type.Equals(typeof(long))
                       || type.Equals(typeof(long?)) )
            {
                if (values.Count > 0 && values[0] != null)
                {
                    query.SetInt64("prm" + propertyName, (long)values[0]);
                    return;
                }
            }
            else if (type.Equals(typeof(double) ) || type.Equals(typeof(double?)))
            {
                if (values.Count > 0 && values[0] != null)
                {
                    query.SetDouble("prm" + propertyName, (double)values[0]);
                    return;
                }
            }
            else if (type.Equals(typeof(decimal)) || type.Equals(typeof(decimal?)))
            {
                if (values.Count > 0 && values[0] != null)
                {
                    query.SetDecimal("prm" + propertyName, (decimal)values[0]);
                    return;
                }
            }
            else if (type.Equals(typeof(float) ) || type.Equals(typeof(float?)))
            {
                if (values.Count > 0 && values[0] != null)
                {
                    query.SetSingle("prm" + propertyName, (float)values[0]);
                    return;
                }
            }
            else if (type.Equals(typeof(bool)))
            {
                if (values.Count > 0 && values[0] != null)
                {
                    query.SetBoolean("prm" + propertyName, (bool)values[0]);
                    return;
                }
            }
            else if (typeof(IGenericBaseEntity).IsAssignableFrom(type))
            {
                if (values.Count > 1 && !"(Blanks)".Equals(values[0]) && !"(NonBlanks)".Equals(values[0]))
                {
                    // SetParameterList expands the whole values list into the in (...) of the
                    // clause.
                    query.SetParameterList("prm" + propertyName, values);
                    return;
                }
                else if (values.Count == 1 && values[0] != null && !"(Blanks)".Equals(values[0]) && !"(NonBlanks)".Equals(values[0]))
                {
                    // Bound without an explicit type, so NHibernate infers the type from the
                    // value.
                    query.SetParameter("prm" + propertyName, values[0]);
                    return;
                }
            }
            else if (type.Equals(typeof(DateTime)))
            {
                // Only a DateInterval binds anything; each bound is set only when present (an
                // open end reads back as 1753-01-01), matching the parts built for the clause.
                if (values.Count > 0 && values[0] is DateInterval)
                {
                    var dateInterval = (DateInterval)values[0];
                    DateTime dateValue;
                    if (dateInterval.FromDate != DateIntervalUtils.SqlServerMinDateValue)
                    {
                        dateValue = (DateTime)dateInterval.FromDate;
                        query.SetDateTime("prmFrom" + propertyName,  dateValue);
                    }
                    if (dateInterval.ToDate != DateIntervalUtils.SqlServerMinDateValue)
                    {
                        dateValue = (DateTime)dateInterval.ToDate;
                        query.SetDateTime("prmTo" + propertyName,  dateValue);
                        return;
                    }
                }
            }
            else if (type.Equals(typeof(DateTime?)))
            {
                // Same as the DateTime case, except that a null bound is also skipped.
                if (values.Count > 0 && values[0] is DateInterval)
                {
                    var dateInterval = (DateInterval)values[0];
                    if (dateInterval.FromDate != DateIntervalUtils.SqlServerMinDateValue)
                    {
                        DateTime? date = dateInterval.FromDate;
                        if (date != null)
                            query.SetDateTime("prmFrom" + propertyName, (DateTime)date);
                    }
                    if (dateInterval.ToDate != DateIntervalUtils.SqlServerMinDateValue)
                    {
                        DateTime? date = dateInterval.ToDate;
                        if (date != null)
                            query.SetDateTime("prmTo" + propertyName, (DateTime)date);
                        return;
                    }
                }
            }
            else if (type.Equals(typeof(object)))
            {
                // Object-typed filters bind the first value untyped. values must hold at least one
                // item, because values[0] is read without a count check.
                if (values[0] != null)
                {
                    query.SetParameter("prm" + propertyName, values[0]);
                }
            }

 }
        #endregion

        #region Private Methods

        private static StringBuilder GetAddPart(IList<string> parts, StringBuilder stringBuilder)
        {
            // Two parts give (p0 AND p1); any other non-zero count uses only the first part, so
            // one part gives (p0). The passed builder is appended to and returned, or null is
            // returned when there are no parts.
            if (parts.Count>0)
            {
                stringBuilder.Append("(");
                stringBuilder.Append(parts[0]);
                stringBuilder.Append(parts.Count == 2 ? " AND " + parts[1] : "");
                stringBuilder.Append(")");
                return stringBuilder;
            }
            return null;
        }

        public static string CreateParameterValue(bool atStart, SearchContext searchContext)
        {
            // atStart gives a prefix pattern, otherwise a contains pattern: SearchString "AbC"
            // becomes "abc%" or "%abc%". SearchString must not be null, and it is lower-cased like
            // the string filters.
            return !atStart ? "%" + searchContext.SearchString.ToLower() + "%" : searchContext.SearchString.ToLower() + "%";
        }

        #endregion
    }
}
