/*
 * Pairs one parameter tag of type FaceHanvonParamsTagsType with its value as text, with no checks
 * or conversion.
 */
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.faceHanvon
{
    public class FaceHanvonParams
    {
        private FaceHanvonParamsTagsType _parameter;
        private string _value;

        /// <summary>
        /// Assigns through the properties, so null values are stored as given.
        /// </summary>
        public FaceHanvonParams(FaceHanvonParamsTagsType parameter, string value)
        {
            this.Parameter = parameter;
            this.Value = value;
        }

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public FaceHanvonParamsTagsType Parameter
        {
            get { return _parameter; }
            set { _parameter = value; }
        }
    }
}
