/*
 * Exception for the faceHanvon device layer. Besides the standard message and inner-exception
 * constructors it can carry a FaceHanvonErrorType, which only the constructor taking that type
 * sets, and that constructor leaves the message at its default.
 */
using System;

namespace org.pelravio.brividex.watchComm.impl.faceHanvon
{
    public class FaceHanvonException : Exception
    {
        public FaceHanvonErrorType FaceHanvonError { get; set; }

        public FaceHanvonException()
            : base()
        {
        }
        public FaceHanvonException(string message)
            : base(message)
        {
        }

        public FaceHanvonException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public FaceHanvonException(FaceHanvonErrorType faceHanvonError)
            : base()
        {
            this.FaceHanvonError = faceHanvonError;
        }
        
    }
}
