/*
 * Turns a lambda such as x => x.Name into the PropertyInfo it names by taking the lambda's body
 * and accepting only a member access.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace VelriRen.ApiIntegration
{
    public static class PropertyHelper<T>
    {
        public static PropertyInfo GetProperty<TValue>(Expression<Func<T, TValue>> selector)
        {
            Expression body = selector;

            if (body is LambdaExpression)
            {
                body = ((LambdaExpression)body).Body;
            }

            switch (body.NodeType)
            {
                case ExpressionType.MemberAccess:
                    // The member is cast to PropertyInfo, so the selector must name a property and
                    // not a field.
                    return (PropertyInfo)((MemberExpression)body).Member;
            }

            throw new InvalidOperationException();
        }
    }
}
