// Stand-in for the FlatRedBall engine (not the engine): timed instructions, which the managers
// run on the objects they keep once their time has come.
using System.Collections.Generic;
using System.Reflection;

namespace FlatRedBall.Instructions
{
    public abstract class Instruction
    {
        internal double TimeToExecute;

        internal abstract void Execute();
    }

    /// <summary>
    /// Sets the target's named property or field to the value.
    /// </summary>
    public class Instruction<T, V> : Instruction
    {
        T mTarget;
        string mMember;
        V mValue;

        public Instruction(T target, string member, V value, double timeToExecute)
        {
            mTarget = target;
            mMember = member;
            mValue = value;
            TimeToExecute = timeToExecute;
        }

        internal override void Execute()
        {
            PropertyInfo property = typeof(T).GetProperty(mMember);
            if (property != null)
                property.SetValue(mTarget, mValue);
            else
                typeof(T).GetField(mMember).SetValue(mTarget, mValue);
        }
    }

    /// <summary>
    /// Calls the target's named method, private ones included.
    /// </summary>
    public class MethodInstruction<T> : Instruction
    {
        T mTarget;
        string mMethod;
        object[] mArguments;

        public MethodInstruction(T target, string method, object[] arguments, double timeToExecute)
        {
            mTarget = target;
            mMethod = method;
            mArguments = arguments;
            TimeToExecute = timeToExecute;
        }

        internal override void Execute()
        {
            typeof(T).GetMethod(mMethod, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(mTarget, mArguments);
        }
    }

    public class InstructionList : List<Instruction>
    {
        public void ShiftTime(double seconds)
        {
            foreach (Instruction instruction in this)
                instruction.TimeToExecute += seconds;
        }
    }
}
