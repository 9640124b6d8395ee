// Stand-in for the RAIN AI plug-in's expressions (RAIN.Representation.Expression): the text of
// an action parameter, either a working-memory variable name or a quoted or numeric constant.
using System;
using System.Globalization;
using RAIN.Core;

namespace RAIN.Representation
{
    [Serializable]
    public class Expression
    {
        /// <summary>sniper: the variable sniper; "sniper": the string sniper; 2.5: a number.</summary>
        public string ExpressionAsEntered = "";

        public Expression() { }
        public Expression(string text) { ExpressionAsEntered = text ?? ""; }

        public bool IsValid => IsVariable || IsConstant;
        public bool IsConstant => ExpressionAsEntered.StartsWith("\"") || double.TryParse(ExpressionAsEntered, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
        public bool IsVariable => ExpressionAsEntered.Length > 0 && !IsConstant;
        public string VariableName => IsVariable ? ExpressionAsEntered : null;

        public T Evaluate<T>(float deltaTime, WorkingMemory memory)
        {
            if (IsVariable)
            {
                return memory.GetItem<T>(ExpressionAsEntered);
            }
            if (!IsConstant)
            {
                return default(T);
            }
            string text = ExpressionAsEntered.Trim('"');
            return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
