/*
 * Defines an exception for access errors, with the three usual constructors that pass a message
 * and an inner exception to System.Exception.
 */
using System;
namespace GFramework
{
    /// <summary>
    /// Exception for access errors.
    /// </summary>
    public class AccessViolationException : System.Exception
    {
        public AccessViolationException()
        {
           
        }
        public AccessViolationException(string message)
            : base(message)
        {

        }
        public AccessViolationException(string message, Exception inner)
            : base(message, inner)
        { 
        }
    }
}
