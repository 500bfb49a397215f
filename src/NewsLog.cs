namespace OpenSea
{
    /// <summary>
    /// One piece of news, told in taverns and by ships met at sea until its days run out.
    /// </summary>
    class NewsLog
    {
        string newsText;

        /// <summary>
        /// Days the news is still told; MainDatabase.News.UpdateNews removes it when this reaches 0.
        /// </summary>
        int expiryDays;

        public string NewsText
        {
            get { return newsText; }
        }

        public int ExpiryDays
        {
            get { return expiryDays; }
        }

        public NewsLog(string text)
        {
            newsText = text;
            expiryDays = 30;
        }

        /// <summary>
        /// Counts one day off; called once per day passed.
        /// </summary>
        public void Update()
        {
            expiryDays--;
        }
    }
}
