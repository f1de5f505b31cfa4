/*
 * Converts a Clojure object to type T by passing it and typeof(T) to Mapper.mapWithType, then
 * unboxing the returned object to T.
 */
using System;
using System.Collections.Concurrent;
using System.Dynamic;
using Microsoft.FSharp.Core;
using ClosureInterop;
using Keyword = clojure.lang.Keyword;
namespace Nornerio.CoreData.Pattern.Clojure
{
    [Serializable]
    public static class ClojureMapper
    {

        /// <summary>
        /// Extension form; argument errors are handed to the shared
        /// ArgumentExceptionHandler.Instance.
        /// </summary>
        public static T MapTo<T> (this object cljObj)
        {
            return LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<T> (
                    Mapper.mapWithType(cljObj, typeof(T), ClosureFactory.ArgumentExceptionHandler.Instance)
                    );
        }

        /// <summary>
        /// Lets the caller handle argument errors: expFn is wrapped, with Keyword and object type
        /// arguments, into the handler that mapWithType receives.
        /// </summary>
        public static T MapTo<T> (object cljObj, Action<ArgumentException, Object, Object,Type> expFn)
        {
            return LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<T> (
                    Mapper.mapWithType(cljObj, typeof(T), ClosureFactory.WrapArgumentExceptionAction<Keyword, object> (expFn))
                    );
        }

    }
}
