// Stand-in for Quantum Console's CommandData: one registered command (a method under its console name).
namespace QFSW.QC
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    public class CommandData
    {
        public CommandData(string commandName, MethodInfo method)
        {
            CommandName = commandName;
            MethodData = method;
            ParameterInfo[] parameters = method.GetParameters();
            ParamCount = parameters.Length;
            RequiredParamCount = parameters.Count(p => !p.IsOptional);
        }

        /// <summary>The name typed in the console: prefix, then the alias or the method name in kebab case.</summary>
        public string CommandName { get; }

        public MethodInfo MethodData { get; }

        public int ParamCount { get; }

        public int RequiredParamCount { get; }

        public bool IsStatic => MethodData.IsStatic;

        public string CommandSignature
        {
            get
            {
                var builder = new StringBuilder(CommandName);
                foreach (ParameterInfo parameter in MethodData.GetParameters())
                {
                    builder.Append(parameter.IsOptional ? " [" : " <").Append(parameter.Name).Append(' ')
                        .Append(parameter.ParameterType.Name).Append(parameter.IsOptional ? "]" : ">");
                }
                return builder.ToString();
            }
        }

        /// <summary>Converts the typed arguments to the method's parameter types; false if one does not parse.</summary>
        public bool TryParseArguments(string[] arguments, out object[] values)
        {
            ParameterInfo[] parameters = MethodData.GetParameters();
            values = new object[parameters.Length];
            if (arguments.Length < RequiredParamCount || arguments.Length > ParamCount)
            {
                return false;
            }

            for (int i = 0; i < parameters.Length; i++)
            {
                if (i >= arguments.Length)
                {
                    values[i] = parameters[i].DefaultValue;
                    continue;
                }

                if (!TryParse(arguments[i], parameters[i].ParameterType, out values[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// In this stub only strings, enums (matched ignoring case), bools written as true, false,
        /// 1 or 0, primitive numbers and decimal are converted, and any other parameter type gives
        /// false, whereas Quantum Console's own parser also reads further types such as vectors,
        /// arrays and lists.
        /// </summary>
        private static bool TryParse(string text, Type type, out object value)
        {
            value = null;
            try
            {
                if (type == typeof(string))
                {
                    value = text;
                    return true;
                }

                if (type.IsEnum)
                {
                    if (Enum.TryParse(type, text, true, out object parsed))
                    {
                        value = parsed;
                        return true;
                    }
                    return false;
                }

                if (type == typeof(bool))
                {
                    switch (text.ToLowerInvariant())
                    {
                        case "true":
                        case "1":
                            value = true;
                            return true;
                        case "false":
                        case "0":
                            value = false;
                            return true;
                        default:
                            return false;
                    }
                }

                if (type.IsPrimitive || type == typeof(decimal))
                {
                    value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                    return true;
                }
            }
            catch (FormatException)
            {
            }
            catch (OverflowException)
            {
            }
            return false;
        }
    }
}
