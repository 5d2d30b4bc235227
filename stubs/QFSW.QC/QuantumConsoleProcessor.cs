// Stand-in for Quantum Console's QuantumConsoleProcessor: finds the commands by their attributes and runs a typed command line.
namespace QFSW.QC
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// Every method (static or instance, any visibility) that carries <see cref="CommandAttribute"/>
    /// or <see cref="CommandDescriptionAttribute"/> is a command, named by its class's
    /// <see cref="CommandPrefixAttribute"/> followed by the alias or the method name in kebab case
    /// (<c>[CommandPrefix("editor-")]</c> + <c>LowerTerrain</c> = <c>editor-lower-terrain</c>).
    /// Typed names match without regard to case, hyphens or underscores, so <c>editor-LowerTerrain</c>
    /// works too. Overloads are told apart by how many arguments are typed. An instance command runs
    /// on the newest live object of its class (an object kept across scene loads gives way to the one
    /// the reloaded scene made), found with <c>Object.FindObjectsOfType</c>.
    /// </summary>
    public static class QuantumConsoleProcessor
    {
        private static List<CommandData> _commands;

        /// <summary>Scans the program's types for commands; runs by itself on first use.</summary>
        public static void GenerateCommandTable()
        {
            var commands = new List<CommandData>();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;

            foreach (Type type in CommandAssemblies().SelectMany(GetTypes))
            {
                string prefix = type.GetCustomAttribute<CommandPrefixAttribute>()?.Prefix ?? string.Empty;
                foreach (MethodInfo method in type.GetMethods(flags))
                {
                    if (method.IsGenericMethodDefinition || method.IsSpecialName)
                    {
                        continue;
                    }

                    CommandAttribute[] commandAttributes = method.GetCustomAttributes<CommandAttribute>().ToArray();
                    CommandDescriptionAttribute description = method.GetCustomAttribute<CommandDescriptionAttribute>();
                    if (commandAttributes.Length == 0 && description == null)
                    {
                        continue;
                    }

                    if (commandAttributes.Length == 0)
                    {
                        commands.Add(new CommandData(prefix + ToKebabCase(method.Name), method));
                        continue;
                    }

                    foreach (CommandAttribute attribute in commandAttributes)
                    {
                        string name = string.IsNullOrEmpty(attribute.Alias) ? ToKebabCase(method.Name) : attribute.Alias;
                        commands.Add(new CommandData(prefix + name, method));
                    }
                }
            }

            _commands = commands;
        }

        /// <summary>
        /// Runs one command line, e.g. <c>editor-crop 0 0 64 64</c> or <c>editor-info</c>. Arguments are
        /// separated by spaces; double quotes group one with spaces. Returns what the command returned
        /// (null for a void command); throws <see cref="ArgumentException"/> for an unknown command,
        /// a wrong argument count or an argument that does not parse, and
        /// <see cref="InvalidOperationException"/> when no live object can run an instance command.
        /// </summary>
        public static object InvokeCommand(string commandString)
        {
            EnsureTable();
            string[] tokens = Tokenize(commandString);
            if (tokens.Length == 0)
            {
                return null;
            }

            string key = Normalize(tokens[0]);
            string[] arguments = tokens.Skip(1).ToArray();
            CommandData[] named = _commands.Where(c => Normalize(c.CommandName) == key).ToArray();
            if (named.Length == 0)
            {
                throw new ArgumentException($"No command found with the name '{tokens[0]}'.");
            }

            foreach (CommandData command in named)
            {
                if (command.TryParseArguments(arguments, out object[] values))
                {
                    return Invoke(command, values);
                }
            }

            throw new ArgumentException(
                $"No overload of '{tokens[0]}' takes the {arguments.Length} argument(s) given. Usage: "
                + string.Join(" | ", named.Select(c => c.CommandSignature)));
        }

        /// <summary>Turns a command's return value into the text the console prints (empty for null).</summary>
        public static string Serialize(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if (value is string text)
            {
                return text;
            }

            if (value is IEnumerable sequence)
            {
                return string.Join(", ", sequence.Cast<object>().Select(Serialize));
            }

            return value.ToString();
        }

        private static object Invoke(CommandData command, object[] values)
        {
            if (command.IsStatic)
            {
                return Call(command.MethodData, null, values);
            }

            UnityEngine.Object[] targets = UnityEngine.Object.FindObjectsOfType(command.MethodData.DeclaringType);
            if (targets == null || targets.Length == 0)
            {
                throw new InvalidOperationException(
                    $"Could not find any live object of type {command.MethodData.DeclaringType.Name} to run '{command.CommandName}' on.");
            }

            return Call(command.MethodData, targets[targets.Length - 1], values);
        }

        private static object Call(MethodInfo method, object target, object[] values)
        {
            try
            {
                return method.Invoke(target, values);
            }
            catch (TargetInvocationException exception) when (exception.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                throw;
            }
        }

        private static void EnsureTable()
        {
            if (_commands == null)
            {
                GenerateCommandTable();
            }
        }

        /// <summary>The console's own assembly and every loaded assembly that refers to it.</summary>
        private static IEnumerable<Assembly> CommandAssemblies()
        {
            Assembly own = typeof(QuantumConsoleProcessor).Assembly;
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(x => x == own || x.GetReferencedAssemblies().Any(r => r.Name == own.GetName().Name));
        }

        private static IEnumerable<Type> GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                return exception.Types.Where(t => t != null);
            }
        }

        private static string[] Tokenize(string line)
        {
            var tokens = new List<string>();
            var current = new StringBuilder();
            bool quoted = false;
            bool hasToken = false;
            foreach (char c in line ?? string.Empty)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    hasToken = true;
                    continue;
                }

                if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (hasToken)
                    {
                        tokens.Add(current.ToString());
                        current.Clear();
                        hasToken = false;
                    }
                    continue;
                }

                current.Append(c);
                hasToken = true;
            }

            if (hasToken)
            {
                tokens.Add(current.ToString());
            }
            return tokens.ToArray();
        }

        private static string ToKebabCase(string name)
        {
            var builder = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                if (char.IsUpper(c) && i > 0 && (char.IsLower(name[i - 1]) || (i + 1 < name.Length && char.IsLower(name[i + 1]) && char.IsUpper(name[i - 1]))))
                {
                    builder.Append('-');
                }
                builder.Append(char.ToLowerInvariant(c));
            }
            return builder.ToString();
        }

        private static string Normalize(string name)
        {
            return new string(name.Where(c => c != '-' && c != '_').Select(char.ToLowerInvariant).ToArray());
        }
    }
}
