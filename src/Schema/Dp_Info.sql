create table if not exists Dp_Info (ShopName text, ShopId text, Cookie text, LoginCode text, ShopLoginState text);
