/*
 * Makes two IQueryable sources look like one, answering from the primary and turning to the
 * secondary when the primary throws or returns nothing. PriorityQueryable acts as its own query
 * provider. LINQ operators call CreateQuery or Execute with an expression rooted in the primary's
 * Expression, and each call rewrites that expression for both sources through
 * ExpressionSourceRewriter. Enumeration goes through PriorityEnumerator, which starts on the
 * primary enumerator and asks a factory for the secondary one only when it is needed. Exceptions
 * from executing a query, getting an enumerator or moving it are written to Trace and turned into
 * a fallback or an empty result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;


namespace UiPath.Project
{
    /// <summary>
    /// Provides a prioritized way of querying data, starting
    /// with a "primary" source and if any exceptions is thrown, falls
    /// back to a "secondary" source.
    /// </summary>
    public class PriorityQueryable<TVal> : IQueryable<TVal>, IQueryProvider, IOrderedQueryable<TVal>
    {
        private readonly IQueryable<TVal> _primaryQueryable;
        private readonly IQueryable<TVal> _secondaryQueryable;
        private readonly Expression _expression;


        /// <param name="primaryQueryable"/>
        /// The primary data source. Methods will try to execute against this data source first.
        /// 
        /// <param name="secondaryQueryable"/>
        /// The secondary data source. This is used as a fallback in case queries fail against the primary source.
        public PriorityQueryable(
            IQueryable<TVal> primaryQueryable,
            IQueryable<TVal> secondaryQueryable)
        {
            if( primaryQueryable == null )
                throw new ArgumentNullException("primaryQueryable");
            if( secondaryQueryable == null )
                throw new ArgumentNullException("secondaryQueryable");

            _primaryQueryable = primaryQueryable;
            _secondaryQueryable = secondaryQueryable;
            // The primary's expression wins, and the secondary's is used only when the primary
            // reports null. Queries composed on this object start from this expression and are
            // later rewritten for each source.
            _expression = primaryQueryable.Expression ?? secondaryQueryable.Expression;
        }


        #region IQueryable<TVal> members

        /// <see cref="IQueryable"/>
        public Expression Expression { get { return _expression; } }

        /// <see cref="IQueryable"/>
        public Type ElementType { get { return typeof(TVal); } }

        /// <see cref="IQueryable"/>
        public IQueryProvider Provider { get { return this; } }

        #endregion


        #region IQueryProvider members

        /// <see cref="IQueryProvider"/>
        public IQueryable CreateQuery(Expression expression)
        {
            if( expression == null )
                throw new ArgumentNullException("expression");

            // The element type comes from the expression's static type. For an expression typed
            // IOrderedQueryable<IPackage>, the search finds IQueryable<IPackage> among its
            // interfaces, so the element type is IPackage. A type with no IQueryable<> anywhere in
            // its hierarchy raises ArgumentException.
            var queryType = FindGenericType(typeof(IQueryable<>), expression.Type);

            if( queryType == null )
                throw new ArgumentException("expression");

            var elementType = queryType.GetGenericArguments()[0];

            // The query is built by the generic overload for the resolved element type, so the
            // expression is carried into the returned query.
            var query =
                typeof(PriorityQueryable<TVal>)
                    .GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .First(m => m.Name == "CreateQuery" && m.IsGenericMethodDefinition)
                    .MakeGenericMethod(elementType)
                    .Invoke(this, new object[] {
                        expression
                    });

            // Exceptions thrown by the generic overload reach the caller wrapped in
            // TargetInvocationException, as with any MethodInfo.Invoke call.
            return (IQueryable)query;
        }

        /// <see cref="IQueryProvider"/>
        public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
        {
            if( expression == null )
                throw new ArgumentNullException("expression");

            // Both provider queries are built right away, each with the expression rewritten for
            // its own source. Exceptions from building them are not caught here.
            var primaryResult = _primaryQueryable.Provider.CreateQuery<TElement>(Rewrite(_primaryQueryable, expression));
            var fallbackResult = _secondaryQueryable.Provider.CreateQuery<TElement>(Rewrite(_secondaryQueryable, expression));

            // Enumeration is deferred to the lambda, which builds a new PriorityEnumerator over
            // the two prepared queries each time it runs. The secondary query is enumerated only
            // if the primary's enumerator turns out empty or throws.
            return EnumerableExtensions.ToEnumerable(() => {

                var primaryEnumerator =
                    TryGetEnumerator(primaryResult);

                Func<IEnumerator<TElement>> secondaryEnumerator =
                    () => TryGetEnumerator(fallbackResult);

                var priorityEnumerator =
                    new PriorityEnumerator<TElement>(primaryEnumerator, secondaryEnumerator);

                return priorityEnumerator;

            }).AsQueryable();
        }

        /// <see cref="IQueryProvider"/>
        public object Execute(Expression expression)
        {
            // Routes through the generic path with object as the result type, so the same
            // primary-then-secondary rule applies.
            return Execute<object>(expression);
        }

        /// <see cref="IQueryProvider"/>
        public TResult Execute<TResult>(Expression expression)
        {
            // A primary result equal to default(TResult) sends the same expression to the
            // secondary, whether that default came from a caught exception or is a real 0, false
            // or null. For example, a Count that yields 0 on the primary is re-run on the
            // secondary, and the secondary's answer is returned, or its default if it fails too.
            var primaryResult = TryExecute<TResult>(_primaryQueryable, expression);

            return EqualityComparer<TResult>.Default.Equals(primaryResult, default(TResult))
                ? TryExecute<TResult>(_secondaryQueryable, expression)
                : primaryResult;
        }

        #endregion

        #region IEnumerable<> members

        /// <see cref="IEnumerable{T}"/>
        public IEnumerator<TVal> GetEnumerator()
        {
            // Enumerating this object directly uses the two sources as given, with no expression
            // rewriting. The secondary enumerator is requested only through the factory.
            var primaryEnumerator =
                TryGetEnumerator(_primaryQueryable);

            Func<IEnumerator<TVal>> secondaryEnumerator =
                () => TryGetEnumerator(_secondaryQueryable);

            var priorityEnumerator =
                new PriorityEnumerator<TVal>(primaryEnumerator, secondaryEnumerator);

            return priorityEnumerator;
        }

        /// <see cref="IEnumerable"/>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        // Tries to execute the expression on the given query, returning the default
        // value for the result type if any exception is thrown.
        //
        private TResult TryExecute<TResult>(IQueryable queryable, Expression expression)
        {
            try {

                // Calls the static two-argument Execute, which rewrites the expression for the
                // given source before handing it to that source's provider.
                return Execute<TResult>(queryable, expression);

            } catch( Exception err ) {

                Trace.TraceError(err.ToString());

            }

            return default(TResult);
        }

        // Returns the enumerator of the given queryable, returning
        // an empty enumerator if any exception is thrown.
        //
        private IEnumerator<TResult> TryGetEnumerator<TResult>(IQueryable<TResult> queryable)
        {
            try {

                return queryable.GetEnumerator();

            } catch( Exception err ) {

                Trace.TraceError(err.ToString());

            }

            // An empty enumerator makes the first MoveNext of PriorityEnumerator return false, and
            // that is what triggers its switch to the secondary source.
            return Enumerable.Empty<TResult>().GetEnumerator();
        }

        /// <summary>
        /// Non-generic counterpart with the same rule: failures are traced and an empty enumerator
        /// is returned.
        /// </summary>
        private IEnumerator TryGetEnumerator(IQueryable queryable)
        {
            try {

                return queryable.GetEnumerator();

            } catch( Exception err ) {

                Trace.TraceError(err.ToString());
            }

            return Enumerable.Empty<object>().GetEnumerator();
        }

        // Executes the expression against the given queryable. Any expression based on the
        // original query source will be rewritten against the new source before executing it.
        private static TResult Execute<TResult>(IQueryable queryable, Expression expression)
        {
            return queryable.Provider.Execute<TResult>(Rewrite(queryable, expression));
        }

        // Rewrites the expression against the new source.
        //
        private static Expression Rewrite(IQueryable queryable, Expression expression)
        {
            return new ExpressionSourceRewriter(queryable).Visit(expression);
        }

        // Finds a generic type given a definition and a type
        //
        private static Type FindGenericType(Type definition, Type type)
        {
            // Walks from the given type up through its base classes, stopping at object or null.
            // When the definition is an interface, each implemented interface is also searched
            // recursively. Interfaces have no base type, so that recursion ends after their own
            // interfaces. Returns the first closed type built from the definition, or null.
            while( type != null && type != typeof(object) ) {

                if( type.IsGenericType && type.GetGenericTypeDefinition() == definition )
                    return type;

                if( definition.IsInterface ) {

                    foreach( var interfaceType in type.GetInterfaces() ) {

                        var found = FindGenericType(definition, interfaceType);

                        if( found != null )
                            return found;
                    }
                }

                type = type.BaseType;
            }

            return null;
        }
    }

    /// <summary>
    /// Yields the primary enumerator's items and switches once to the secondary in two cases: the
    /// primary's very first MoveNext returns false, or the primary throws at any point. After the
    /// switch, the secondary sequence is read from its start, and any failure in it ends the
    /// enumeration.
    /// </summary>
    public class PriorityEnumerator<T> : IEnumerator<T>
    {
        private readonly IEnumerator<T> _primaryEnumerator;
        private readonly Func<IEnumerator<T>> _secondaryEnumeratorFactory;
        /// <summary>
        /// Created by the factory on the first switch and reused afterwards, including after Reset.
        /// </summary>
        private IEnumerator<T> _secondaryEnumerator;
        private IEnumerator<T> _activeEnumerator;

        /// <summary>
        /// True until the first MoveNext completes. Only during that first call does an empty
        /// primary count as a reason to fall back.
        /// </summary>
        private bool _primaryFirstIteration = true;

        public PriorityEnumerator(
            IEnumerator<T> primaryEnumerator,
            Func<IEnumerator<T>> secondaryEnumeratorFactory)
        {
            if( primaryEnumerator == null )
                throw new ArgumentNullException("primaryEnumerator");
            if( secondaryEnumeratorFactory == null )
                throw new ArgumentNullException("secondaryEnumeratorFactory");

            _primaryEnumerator = primaryEnumerator;
            _secondaryEnumeratorFactory = secondaryEnumeratorFactory;
            _activeEnumerator = _primaryEnumerator;
        }


        #region IEnumerator<T> members

        /// <see cref="IEnumerator{T}.Current"/> 
        public T Current { get { return _activeEnumerator.Current; } }

        /// <see cref="IEnumerator.Current"/> 
        object IEnumerator.Current { get { return _activeEnumerator.Current; } }

        #endregion

        #region IEnumerator members

        /// <see cref="IEnumerator.Dispose"/> 
        public void Dispose()
        {
            _primaryEnumerator.Dispose();
            
            // The secondary exists only if a switch happened, so it is disposed only in that case.
            if( _secondaryEnumerator != null )
                _secondaryEnumerator.Dispose();
        }

        /// <see cref="IEnumerator.MoveNext"/> 
        public bool MoveNext()
        {
            try {

                var hasNext = _activeEnumerator.MoveNext();

                if( _primaryFirstIteration ) {

                    _primaryFirstIteration = false;

                    // Trace for an empty primary: the first MoveNext gets false, clears the flag
                    // and switches. The recursive MoveNext then sees the flag cleared and returns
                    // the secondary's result directly. A primary that ends after yielding items
                    // just returns false, since the flag is already cleared by then.
                    if( !hasNext && _activeEnumerator == _primaryEnumerator )
                        return MoveNextWithSecondary();
                }

                return hasNext;

            } catch( Exception err ) {

                // Clearing the flag here keeps the recursive call into the secondary from treating
                // its first result as another first iteration.
                _primaryFirstIteration = false;

                Trace.TraceError(err.ToString());

                // A throw from the primary switches to the secondary, even after the primary has
                // yielded items. A throw from the secondary ends the sequence with false.
                if( _activeEnumerator == _primaryEnumerator )
                    return MoveNextWithSecondary();
            }

            return false;
        }

        private bool MoveNextWithSecondary()
        {
            if( _secondaryEnumerator == null )
                _secondaryEnumerator = _secondaryEnumeratorFactory();

            _activeEnumerator = _secondaryEnumerator;

            return MoveNext();
        }

        /// <see cref="IEnumerator.Reset"/> 
        public void Reset()
        {
            try {

                _primaryEnumerator.Reset();

                if( _secondaryEnumerator != null )
                    _secondaryEnumerator.Reset();

            } catch( Exception err ) {

                Trace.TraceError(err.ToString());

            } finally {

                // The flag and active enumerator are restored even when a Reset throws, so the
                // next pass starts from the primary and can fall back again.
                _primaryFirstIteration = true;
                _activeEnumerator = _primaryEnumerator;

            }
        }

        #endregion
    }
}
