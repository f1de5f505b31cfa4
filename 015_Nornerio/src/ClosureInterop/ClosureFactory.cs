/*
 * Builds F# closure objects from C#: curried functions that throw a given exception once fully
 * applied, an adapter that turns a C# Action into a four-argument F# function returning Unit, and
 * a chain of type functions that fixes one generic type argument at a time. CreateThrower produces
 * a ThrowingClosure, and both ExceptionClosureInvoker and ArgumentExceptionHandler go through
 * CreateThrower, so their throwing paths end in ThrowingClosure.Invoke. The specializer chain
 * starts from the shared TypeSpecializerRoot.Instance. Each Specialize call fixes one more type
 * and passes references to the earlier levels forward, and the fourth call yields an
 * ExceptionClosureInvoker. The curry wrappers forward each partial application to an inner closure
 * and wrap what it returns in the next wrapper, down to TypeActionWrapper.
 */
using System;
using Microsoft.FSharp.Core;
using clojure.lang;

namespace ClosureInterop
{
internal static class ClosureFactory
{
    /// <summary>
    /// Nothing is thrown when the closure is created. Because ThrowingClosure derives from the
    /// optimized three-argument closure base, applying only the key or the key and value just
    /// captures those arguments. For example, f.Invoke(key) and then .Invoke(value) each return a
    /// new closure, and the final .Invoke(classType) reaches ThrowingClosure.Invoke and throws exp.
    /// </summary>
    internal static FSharpFunc<A, FSharpFunc<B, FSharpFunc<C, D>>> CreateThrower<A, B, C, D>(Exception exp)
	{
		return new ThrowingClosure<A, B, C, D>(exp);
	}

    /// <summary>
    /// The action takes key and value as object, so A and B values are passed to it as objects,
    /// boxed if they are value types. The returned closure can be applied one argument at a time
    /// like the thrower.
    /// </summary>
    internal static FSharpFunc<ArgumentException, FSharpFunc<A, FSharpFunc<B, FSharpFunc<Type, Unit>>>> WrapArgumentExceptionAction<A, B>(Action<ArgumentException, object, object, Type> expFn)
	{
		return new ActionAdapter<A, B>(expFn);
	}
	
	[Serializable]
    internal sealed class ThrowingClosure<A, B, C, D> : OptimizedClosures.FSharpFunc<A, B, C, D>
    {
        /// <summary>
        /// The same Exception object is thrown on every call, so its stack trace reflects only the
        /// most recent throw.
        /// </summary>
        public  Exception exp;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ThrowingClosure(Exception exp)
        {
            this.exp = exp;
        }
        /// <summary>
        /// Always throws, so D is only the declared result type and no value of it is ever
        /// produced.
        /// </summary>
        public override  D Invoke(A key, B value, C classType)
        {
			throw exp;
        }
    }

    [Serializable]
    internal sealed class TypeSpecializerRoot : FSharpTypeFunc
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal TypeSpecializerRoot()
        {
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override object Specialize<A>()
        {
            // Starts the chain. The new level keeps this root so that later levels can carry it
            // forward.
            return new SpecializerLevelOne<A>(this);
        }
        /// <summary>
        /// A single shared root. Specializing it creates new level objects on each call rather than
        /// caching them.
        /// </summary>
        internal static readonly TypeSpecializerRoot Instance = new TypeSpecializerRoot();
    }

    [Serializable]
    internal sealed class SpecializerLevelOne<A> : FSharpTypeFunc
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public TypeSpecializerRoot RootSpecializer;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SpecializerLevelOne(TypeSpecializerRoot root)
        {
            RootSpecializer = root;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override object Specialize<B>()
        {
            // Passes the root and this level, so every later level holds references to all the
            // levels before it.
            return new SpecializerLevelTwo<A, B>(RootSpecializer, this);
        }
    }

    [Serializable]
    internal sealed class SpecializerLevelTwo<A, B> : FSharpTypeFunc
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public TypeSpecializerRoot RootSpecializer;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public SpecializerLevelOne<A> OuterSpecializer;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SpecializerLevelTwo(TypeSpecializerRoot root, SpecializerLevelOne<A> outer)
        {
            RootSpecializer = root;
            OuterSpecializer = outer;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override object Specialize<C>()
        {
            // Same pattern one level deeper: the third level receives the root, the first level
            // and this second level.
            return new SpecializerLevelThree<A, B, C>(RootSpecializer, OuterSpecializer, this);
        }
    }

    [Serializable]
    internal sealed class SpecializerLevelThree<A, B, C> : FSharpTypeFunc
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public TypeSpecializerRoot RootSpecializer;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public SpecializerLevelOne<A> OuterSpecializer;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public SpecializerLevelTwo<A, B> InnerSpecializer;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SpecializerLevelThree(TypeSpecializerRoot root, SpecializerLevelOne<A> outer, SpecializerLevelTwo<A, B> inner)
        {
            RootSpecializer = root;
            OuterSpecializer = outer;
            InnerSpecializer = inner;
        }
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override object Specialize<D>()
        {
            // The fourth type argument ends the chain. The result is an ordinary four-argument F#
            // function, not another type function.
            return new ExceptionClosureInvoker<A, B, C, D>(RootSpecializer, OuterSpecializer, InnerSpecializer, this);
        }
    }

    [Serializable]
    internal sealed class ExceptionClosureInvoker<A, B, C, D> : OptimizedClosures.FSharpFunc<Exception, A, B, C, D>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public TypeSpecializerRoot RootSpecializer;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public SpecializerLevelOne<A> OuterSpecializer;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public SpecializerLevelTwo<A, B> MiddleSpecializer;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public SpecializerLevelThree<A, B, C> InnerSpecializer;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ExceptionClosureInvoker(TypeSpecializerRoot root, SpecializerLevelOne<A> outer, SpecializerLevelTwo<A, B> middle, SpecializerLevelThree<A, B, C> inner)
        {
            RootSpecializer = root;
            OuterSpecializer = outer;
            MiddleSpecializer = middle;
            InnerSpecializer = inner;
        }
        public override D Invoke(Exception exp, A key, B value, C classType)
        {
            // Creates a new ThrowingClosure for each call and applies all three arguments at once
            // through InvokeFast. Because the closure is an optimized three-argument closure, this
            // goes straight to its three-argument Invoke, so exp is thrown and this method never
            // returns normally.
            return FSharpFunc<A, B>.InvokeFast<C, D>(CreateThrower<A, B, C, D>(exp), key, value, classType);
        }
    }

    [Serializable]
    internal sealed class TypeActionWrapper : FSharpFunc<Type,Unit> 
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public  FSharpFunc<Type,Unit> InnerAction;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal TypeActionWrapper(FSharpFunc<Type,Unit> innerAction)
        {
            this.InnerAction = innerAction;
        }
        public override Unit Invoke(Type arg30)
        {
            // The Type is the last argument in the chain, so this is the call that runs the
            // wrapped action or throws from it.
            return InnerAction.Invoke(arg30);
        }
    }
    [Serializable]
    internal sealed class ObjectToTypeActionCurry : FSharpFunc<object,FSharpFunc<Type,Unit>> 
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public  FSharpFunc<object,FSharpFunc<Type,Unit>> InnerCurriedAction;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ObjectToTypeActionCurry(FSharpFunc<object,FSharpFunc<Type,Unit>> innerCurriedAction)
        {
            this.InnerCurriedAction = innerCurriedAction;
        }
        public override FSharpFunc<Type,Unit> Invoke(object arg20)
        {
            // Applies the object argument to the inner closure, then wraps the closure it returns
            // so that the Type argument also passes through a wrapper.
            FSharpFunc<Type,Unit> clo12 = InnerCurriedAction.Invoke(arg20);
            return new TypeActionWrapper(clo12);
        }
    }
    [Serializable]
    internal sealed class KeywordToObjectActionCurry : FSharpFunc<Keyword,FSharpFunc<object,FSharpFunc<Type,Unit>>> 
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public  FSharpFunc<Keyword,FSharpFunc<object,FSharpFunc<Type,Unit>>> InnerCurriedAction;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal KeywordToObjectActionCurry(FSharpFunc<Keyword,FSharpFunc<object,FSharpFunc<Type,Unit>>> innerCurriedAction)
        {
            this.InnerCurriedAction = innerCurriedAction;
        }
        public override FSharpFunc<object,FSharpFunc<Type,Unit>> Invoke(Keyword arg10)
        {
            // Applies the keyword, then wraps the result so that the object and Type steps also
            // pass through wrappers.
            FSharpFunc<object,FSharpFunc<Type,Unit>> clo11 = InnerCurriedAction.Invoke(arg10);
            return new ObjectToTypeActionCurry(clo11);
        }
    }
	[Serializable]
    internal sealed class ArgumentExceptionHandler : FSharpFunc<ArgumentException, FSharpFunc<Keyword,FSharpFunc<object,FSharpFunc<Type,Unit>>>> 
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ArgumentExceptionHandler()
        {
        }
        /// <summary>
        /// For example, Instance.Invoke(e) returns a KeywordToObjectActionCurry. Applying a keyword
        /// returns an ObjectToTypeActionCurry, applying an object returns a TypeActionWrapper, and
        /// applying a Type throws e. Nothing is thrown before the Type is supplied.
        /// </summary>
        public override FSharpFunc<Keyword,FSharpFunc<object,FSharpFunc<Type,Unit>>> Invoke(ArgumentException arg00)
        {
            FSharpFunc<Keyword,FSharpFunc<object,FSharpFunc<Type,Unit>>> clo10 = CreateThrower<Keyword,object,Type,Unit>(arg00);
            return new KeywordToObjectActionCurry(clo10);
        }
        /// <summary>
        /// The handler holds no state, so a single shared instance serves every caller.
        /// </summary>
        internal static readonly ArgumentExceptionHandler Instance = new ArgumentExceptionHandler();
    }
	
	[Serializable]
    internal sealed class ActionAdapter<A, B> : OptimizedClosures.FSharpFunc<ArgumentException, A, B, Type, Unit>
    {
        public Action<ArgumentException, object, object, Type> expFn;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ActionAdapter(Action<ArgumentException, object, object, Type> expFn)
        {
            this.expFn = expFn;
        }
        /// <summary>
        /// Each call runs expFn with all four arguments. If expFn throws, the exception propagates
        /// to whoever applied the last argument.
        /// </summary>
        public override Unit Invoke(ArgumentException exp, A key, B value, Type classType)
        {
			expFn(exp, key, value, classType);
			// F# represents the Unit value as null at runtime, so returning null is the normal
			// Unit result here.
			return null;
        }
    }
}
}
