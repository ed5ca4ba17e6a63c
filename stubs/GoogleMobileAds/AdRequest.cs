// Stand-in for the Google Mobile Ads SDK's AdRequest and its Builder (GoogleMobileAds.Api).
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        internal readonly List<string> keywords;
        internal readonly bool childDirected;

        private AdRequest(List<string> keywords, bool childDirected)
        {
            this.keywords = keywords;
            this.childDirected = childDirected;
        }

        public class Builder
        {
            private readonly List<string> keywords = new List<string>();
            private bool childDirected;

            public Builder AddKeyword(string keyword)
            {
                keywords.Add(keyword);
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                childDirected = tagForChildDirectedTreatment;
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(new List<string>(keywords), childDirected);
            }
        }
    }
}
