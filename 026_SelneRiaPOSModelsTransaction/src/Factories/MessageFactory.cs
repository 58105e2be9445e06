/*
 * Gives callers one shared factory for message models. It is built on the generic FactoryBase over
 * IMessage and MessageModel, and its only setting is the Message table.
 */
using SelneRia.POS.Core.Shared;
using SelneRia.POS.Core.Shared.BaseClasses;
using SelneRia.POS.Core.Shared.Contracts;
using SelneRia.POS.Core.Shared.Contracts.Models;
using System.Data.SqlClient;

namespace SelneRia.POS.Models.Transaction.Factories
{
    internal class MessageFactory : FactoryBase<IMessage, MessageModel>, IMessageFactory
    {
        private static IMessageFactory instance;

        private MessageFactory()
        {
           
        }

        /// <summary>
        /// Created on the first read and reused after that; the private constructor leaves this
        /// property as the only way to obtain the factory.
        /// </summary>
        public static IMessageFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MessageFactory();
                }

                return instance;
            }
        }

        protected override string TableName
        {
            get { return "Message"; }
        }
    }
}
