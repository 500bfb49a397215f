#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using OpenSea.Constants;
#endregion

namespace OpenSea
{
    #region ClassCannonball
    /// <summary>
    /// A cannonball that moves each frame and uses pixel-accurate collision against both ships. It
    /// damages whichever ship it hits, including the one that fired it.
    /// </summary>
    class Cannonball
    {
        #region Fields
        Sprite cannonballSprite;
        Vector2 velocity;

        Color[,] cannonballColorArray;
        Color[,] enemyShipColorArray;
        Color[,] playerShipColorArray;
        #endregion

        #region Constructors
        public Cannonball(Vector2 position, Vector2 velocity)
        {
            InitDataMembers(position, velocity);
            RegisterEvents();
        }

        #endregion

        #region Functions
        private void InitDataMembers(Vector2 position, Vector2 velocity)    //Инициализирует и настраивает все поля класса
        {
            //координаты пушки, с которой вылетает ядро
            cannonballSprite = new Sprite((int)position.X, (int)position.Y, "Textures/cannonball", 0.05f, SpriteID.cannonBall);
            this.velocity = velocity;

            // Texture pixel arrays are copied once per ball. Changing a ship's sprite afterwards
            // does not change its hit shape for balls already in flight.
            cannonballColorArray = CollectionOfMethods.TextureTo2DArray(cannonballSprite.SpriteTexture);
            enemyShipColorArray = CollectionOfMethods.TextureTo2DArray(EnemyShip.ShipSprite.SpriteTexture);
            playerShipColorArray = CollectionOfMethods.TextureTo2DArray(PlayerShip.ShipSprite.SpriteTexture);
        }

        private void RegisterEvents()   //Регистрирует события
        {
            Engine.GameUpdated += new Engine.DelegateGameUpdated(Update);
        }

        private void KillEvents()  //Отменяет события
        {
            Engine.GameUpdated -= new Engine.DelegateGameUpdated(Update);
        }

        private void Update()   //Вызывается каждый кадр
        {
            cannonballSprite.Position += velocity;
            CollisionCheckEnemy();
            CollisionCheckPlayer();
            RemovingActions();
        }
        private void CollisionCheckEnemy()  //Проверка попадания в корабль врага
        {
            // Origin at the texture centre, then rotation, then world position. This order must
            // match how the sprites are drawn, or hits will be offset.
            Matrix enemyMatrix = Matrix.CreateTranslation(-EnemyShip.ShipSprite.SpriteTexture.Width / 2, -EnemyShip.ShipSprite.SpriteTexture.Height / 2, 0) *
                Matrix.CreateRotationZ(EnemyShip.ShipSprite.Rotation) * Matrix.CreateTranslation(EnemyShip.ShipSprite.X, EnemyShip.ShipSprite.Y, 0);
            Matrix cannonballMatrix = Matrix.CreateTranslation(-cannonballSprite.SpriteTexture.Width / 2, -cannonballSprite.SpriteTexture.Height / 2, 0) *
                Matrix.CreateRotationZ(cannonballSprite.Rotation) * Matrix.CreateTranslation(cannonballSprite.X, cannonballSprite.Y, 0);

            if (CollectionOfMethods.TexturesCollide(enemyShipColorArray, enemyMatrix, cannonballColorArray, cannonballMatrix) == true)
            {
                new Explosion(cannonballSprite.X, cannonballSprite.Y);
               MainDatabase.Cannonballs.ToRemove.Add(this);
               // Damage comes from the player's cannons no matter who fired the ball.
               EnemyShip.Health -= MainDatabase.PlayerShip.cannonsPower; //вычитаем у врага здоровье, равное мощности наших пушек
               // Max speed is scaled by the health this hit leaves over the health before it, so
               // over several hits it keeps the remaining health fraction. For example, 100
               // maxHealth at 80 and then 60 health gives speed × 0.8 × 0.75 = × 0.6. A hit that
               // sinks the ship, or lands on a sunk one, sets it to 0.
               float speedFactor = (float)Math.Max(0, EnemyShip.Health) / Math.Max(1, EnemyShip.Health + MainDatabase.PlayerShip.cannonsPower);
               MainDatabase.EnemyShip.maxSpeed *= speedFactor;  //тупое вычитание из максимальной скорости
            }
        }

        private void CollisionCheckPlayer()
        {
            Matrix playerMatrix = Matrix.CreateTranslation(-PlayerShip.ShipSprite.SpriteTexture.Width / 2, -PlayerShip.ShipSprite.SpriteTexture.Height / 2, 0) *
                Matrix.CreateRotationZ(PlayerShip.ShipSprite.Rotation) * Matrix.CreateTranslation(PlayerShip.ShipSprite.X, PlayerShip.ShipSprite.Y, 0);
            Matrix cannonballMatrix = Matrix.CreateTranslation(-cannonballSprite.SpriteTexture.Width / 2, -cannonballSprite.SpriteTexture.Height / 2, 0) *
                Matrix.CreateRotationZ(cannonballSprite.Rotation) * Matrix.CreateTranslation(cannonballSprite.X, cannonballSprite.Y, 0);

            if (CollectionOfMethods.TexturesCollide(playerShipColorArray, playerMatrix, cannonballColorArray, cannonballMatrix) == true)
            {
                new Explosion(cannonballSprite.X, cannonballSprite.Y);
                MainDatabase.Cannonballs.ToRemove.Add(this);                                     //remove this
                // Health bar loss in percent, e.g. enemy power 10 against player max 50 gives 20.
                // The cast truncates, so 10 against 30 gives 33.
                float healthLossPercent = (float)MainDatabase.EnemyShip.cannonsPower / MainDatabase.PlayerShip.maxHealth * 100.0f;
                GameInterface.HealthBar.Decrease((int)healthLossPercent);    //уменьшаем отображение полоски ХП на этот показатель в процентах
                PlayerShip.Health -= MainDatabase.EnemyShip.cannonsPower; //вычитаем у нас здоровье, равное мощности пушек врага
                // Scaled as for the enemy ship above: health after this hit over health before it.
                float speedFactor = (float)Math.Max(0, PlayerShip.Health) / Math.Max(1, PlayerShip.Health + MainDatabase.EnemyShip.cannonsPower);
                MainDatabase.PlayerShip.maxSpeed *= speedFactor;  //тупое вычитание из максимальной скорости
            }
        }

        private void RemovingActions()  //Удаление ядер
        {
            Vector2 offsetFromPlayer = cannonballSprite.Position - PlayerShip.Position;
            // Balls are dropped once they are more than half a viewport from the player ship on
            // either axis.
            if (Math.Abs(offsetFromPlayer.X) > ContentConsts.viewport.Width / 2 || Math.Abs(offsetFromPlayer.Y) > ContentConsts.viewport.Height / 2)
            {
                MainDatabase.Cannonballs.ToRemove.Add(this);
            }

            // Every ball clears the shared ToRemove list, so whichever ball updates first removes
            // all marked balls in that frame. Hide unsubscribes a ball, which stops its Update
            // from running again.
            foreach (Cannonball ball in MainDatabase.Cannonballs.ToRemove)
            {
                ball.Hide();
                MainDatabase.Cannonballs.cannonBalls.Remove(ball);
            }
            MainDatabase.Cannonballs.ToRemove.Clear();    //Очищает список удалённых ядер
        }
        public void Hide()  //Скрывает ядро
        {
            KillEvents();
            cannonballSprite.Hide();
        }
        #endregion
    }
    #endregion
}
